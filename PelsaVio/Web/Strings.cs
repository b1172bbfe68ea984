using System.Text.RegularExpressions;

namespace PelsaVio.Web
{
    public static class Strings
    {
        /// <summary>True when input matches the pattern (case-sensitive); false for null.</summary>
        public static bool RegexValid(string input, string pattern)
        {
            if (input == null)
                return false;
            return Regex.IsMatch(input, pattern);
        }
    }
}
