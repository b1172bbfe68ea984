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

        /// <summary>The text cut to at most length characters (list titles and summaries in the markup).</summary>
        public static string Left(object text, int length)
        {
            string s = System.Convert.ToString(text);
            return length >= 0 && s.Length > length ? s.Substring(0, length) : s;
        }
    }
}
