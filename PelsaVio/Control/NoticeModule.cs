/*
 * Renders the ten newest notices of the visitor's language, ordered by AddTime with the higher
 * NoticeId first on ties. Each title is HTML-encoded and linked with its id and language. The
 * database is opened, read and closed inside Render, so every rendering queries again.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using PelsaVio.Data;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>The newest notices of the visitor's language under the title NoticeText, each linking to its NoticeDatail.aspx page.</summary>
    public class NoticeModule : System.Web.UI.Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            string language = Website.GetLanguage();
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataTable notices = db.DataTable("TOP 10 NoticeId,Title", "Notice", "SiteLanguage=@p0", "AddTime DESC,NoticeId DESC", language);
            db.Close();
            writer.Write("<div class=\"noticeModule\"><h2>{0}</h2><ul>", HttpContext.GetGlobalResourceObject("WebResourcesGlobal", "NoticeText"));
            foreach (DataRow row in notices.Rows)
                writer.Write("<li><a href=\"NoticeDatail.aspx?Id={0}&amp;Language={1}\">{2}</a></li>", row["NoticeId"], language, HttpUtility.HtmlEncode(row["Title"].ToString()));
            writer.Write("</ul></div>");
        }
    }
}
