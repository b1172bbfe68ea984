using System.Data;
using System.Web;
using System.Web.UI;
using PelsaVio.Data;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// The menu bar of one Location (0 main, 1 top, 2 bottom navigation, as MenuProvider.Location names them): a home
    /// link, then the shown menus of the visitor's language in OrderId order, each to its module page (or, an external
    /// link, Attributer 901, to its Href), opening in its Target.
    /// </summary>
    public class MenuModule : System.Web.UI.Control
    {
        public int Location { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            string language = Website.GetLanguage();
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataTable menus = db.DataTable("MenuName,FileName,Attributer,Href,Target", "menu", "Show=1 AND Location=@p0 AND SiteLanguage=@p1", "OrderId ASC", Location, language);
            db.Close();
            string home = Website.IsURLRewriter() ? "index_" + language + "." + Website.HTMLExtension() : "Index.aspx?Language=" + language;
            writer.Write("<ul class=\"menuModule\"><li><a href=\"{0}\">{1}</a></li>", home, HttpContext.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"));
            foreach (DataRow row in menus.Rows)
            {
                string attributer = row["Attributer"].ToString();
                string url = attributer == "901" ? HttpUtility.HtmlAttributeEncode(row["Href"].ToString()) : Function.ClassUrl(row["FileName"].ToString(), attributer);
                writer.Write("<li><a href=\"{0}\" target=\"{1}\">{2}</a></li>", url, HttpUtility.HtmlAttributeEncode(row["Target"].ToString()), HttpUtility.HtmlEncode(row["MenuName"].ToString()));
            }
            writer.Write("</ul>");
        }
    }
}
