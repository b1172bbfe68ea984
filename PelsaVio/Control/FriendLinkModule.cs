using System;
using System.Data;
using System.Web;
using System.Web.UI;
using PelsaVio.Data;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>The friend links of the visitor's language, each to its Url: a text link (Type false) shows its Title, a logo link its LogoPath image.</summary>
    public class FriendLinkModule : System.Web.UI.Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataTable links = db.DataTable("Title,Type,Url,LogoPath", "FriendLink", "SiteLanguage=@p0", "FriendLinkId ASC", Website.GetLanguage());
            db.Close();
            writer.Write("<ul class=\"friendLinkModule\">");
            foreach (DataRow row in links.Rows)
            {
                string title = HttpUtility.HtmlAttributeEncode(row["Title"].ToString());
                string text = Convert.ToBoolean(row["Type"]) ? string.Format("<img src=\"{0}\" alt=\"{1}\" />", HttpUtility.HtmlAttributeEncode(row["LogoPath"].ToString()), title) : title;
                writer.Write("<li><a href=\"{0}\" target=\"_blank\">{1}</a></li>", HttpUtility.HtmlAttributeEncode(row["Url"].ToString()), text);
            }
            writer.Write("</ul>");
        }
    }
}
