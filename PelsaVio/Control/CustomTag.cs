using System.Data;
using System.Web.UI;
using PelsaVio.Data;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// A custom tag placed by a template (&lt;%CustomTag CustomTagName="name"%&gt;): the CustomTagContent that
    /// manage/CustomTag.aspx saved under that name for the visitor's language, as it is.
    /// </summary>
    public class CustomTag : System.Web.UI.Control
    {
        public string CustomTagName { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataRow row = db.TopRow("CustomTagContent", "CustomTag", "CustomTagName=@p0 AND SiteLanguage=@p1", "", CustomTagName ?? "", Website.GetLanguage());
            db.Close();
            if (row != null)
                writer.Write(row["CustomTagContent"]);
        }
    }
}
