using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using PelsaVio.Data;

namespace PelsaVio.Web
{
    /// <summary>
    /// The back office's context: the site language being edited (in the session) and the content
    /// menu being worked on (its id in the cookie "MenuId", set when the manager opens it from the menu).
    /// </summary>
    public static class ManageSiteInfo
    {
        /// <summary>The language codes of App_Data/SiteLanguage.xml with their names.</summary>
        public static SortedList SiteLanguageList()
        {
            SortedList list = new SortedList();
            XmlDocument doc = new XmlDocument();
            doc.Load(HttpContext.Current.Server.MapPath("~/App_Data/SiteLanguage.xml"));
            foreach (XmlElement language in doc.SelectNodes("descendant::Language"))
                list.Add(language.GetAttribute("Key"), language.GetAttribute("Name"));
            return list;
        }

        public static string SiteLanguage()
        {
            object language = HttpContext.Current.Session["SiteLanguage"];
            return language != null ? (string)language : (string)SiteLanguageList().GetKey(0);
        }

        public static void SetSiteLanguage(string language)
        {
            if (SiteLanguageList().ContainsKey(language))
                HttpContext.Current.Session["SiteLanguage"] = language;
        }

        /// <summary>The id of the content menu being edited, or null.</summary>
        public static string GetMenuId()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["MenuId"];
            return cookie != null && Regex.IsMatch(cookie.Value, "^[0-9]{1,10}$") ? cookie.Value : null;
        }

        public static string GetMenuName()
        {
            return MenuValue("MenuName");
        }

        public static string GetFileName()
        {
            return MenuValue("FileName");
        }

        private static string MenuValue(string field)
        {
            string menuId = GetMenuId();
            if (menuId == null) return null;
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataRow row = db.TopRow(field, "menu", "MenuId=@p0", "", int.Parse(menuId));
            db.Close();
            return row == null ? null : (string)row[0];
        }
    }
}
