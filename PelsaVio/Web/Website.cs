using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using System.Xml;

namespace PelsaVio.Web
{
    /// <summary>
    /// Settings of the public site: the visitor's language and the values of the App_Data XML files.
    /// </summary>
    public static class Website
    {
        /// <summary>
        /// The language code (digits) from ?Language=, kept in the session for requests that carry none
        /// (web services, postbacks); "1" when there is neither.
        /// </summary>
        public static string GetLanguage()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                return "1";
            string language = context.Request.QueryString["Language"];
            if (language != null && Regex.IsMatch(language, "^[0-9]{1,9}$"))
            {
                if (context.Session != null)
                    context.Session["Language"] = language;
                return language;
            }
            if (context.Session != null && context.Session["Language"] is string)
                return (string)context.Session["Language"];
            return "1";
        }

        /// <summary>The UI culture of the current language from ~/App_Data/SiteLanguage.xml; "zh-CN" if not listed.</summary>
        public static string GetUICulture()
        {
            XmlDocument doc = Load("~/App_Data/SiteLanguage.xml");
            if (doc != null)
            {
                XmlElement node = doc.SelectSingleNode(string.Format("descendant::Language[@Key='{0}']", GetLanguage())) as XmlElement;
                if (node != null && node.GetAttribute("UICulture") != "")
                    return node.GetAttribute("UICulture");
            }
            return "zh-CN";
        }

        /// <summary>An element of the current language's Info node in ~/App_Data/Website.xml, "" if missing.</summary>
        public static string GetHtmlValue(string key)
        {
            return ReadValue("~/App_Data/Website.xml", string.Format("descendant::Info[Language={0}]", GetLanguage()), key);
        }

        /// <summary>An element of the current language's MenuConfig node in ~/App_Data/MenuConfig.xml, "" if missing.</summary>
        public static string GetMenuConfigHtmlValue(string key)
        {
            return ReadValue("~/App_Data/MenuConfig.xml", string.Format("descendant::MenuConfig[Language='{0}']", GetLanguage()), key);
        }

        /// <summary>An element of the current language's MemberAgreement node in ~/App_Data/RegisterAgreement.xml, "" if missing.</summary>
        public static string GetMemberAgreementHtmlValue(string key)
        {
            return ReadValue("~/App_Data/RegisterAgreement.xml", string.Format("descendant::MemberAgreement[Language='{0}']", GetLanguage()), key);
        }

        /// <summary>appSetting IsURLRewriter ("true"/"false", default false): links use the rewritten .html forms.</summary>
        public static bool IsURLRewriter()
        {
            return string.Equals(WebConfigurationManager.AppSettings["IsURLRewriter"], "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>appSetting HTMLExtension, the extension of rewritten links without the dot (default "html").</summary>
        public static string HTMLExtension()
        {
            string extension = WebConfigurationManager.AppSettings["HTMLExtension"];
            if (string.IsNullOrEmpty(extension))
                return "html";
            return extension.TrimStart('.');
        }

        /// <summary>Answers 404 and ends the request.</summary>
        public static void Response404()
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.StatusCode = 404;
            response.StatusDescription = "Not Found";
            response.Write("404 Not Found");
            response.End();
        }

        private static string ReadValue(string file, string xpath, string key)
        {
            XmlDocument doc = Load(file);
            if (doc == null)
                return "";
            XmlNode node = doc.SelectSingleNode(xpath);
            if (node == null)
                return "";
            XmlNode element = node.SelectSingleNode(key);
            return element == null ? "" : element.InnerText;
        }

        private static XmlDocument Load(string virtualPath)
        {
            string path = HttpContext.Current.Server.MapPath(virtualPath);
            if (!System.IO.File.Exists(path))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }
    }
}
