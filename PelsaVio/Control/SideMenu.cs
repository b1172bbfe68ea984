/*
 * Turns a flat table of classes or pages, linked by ParentId, into nested ul lists when DataBind
 * is called. It keeps the finished HTML in ViewState, so Render writes it again after postbacks
 * without the table being bound again.
 */
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// The side menu of a column: the class (or single page) tree of DataSource as nested lists of links.
    /// MenuAttributer (page, article, pic, product; any case) picks the columns and the link type and is
    /// also the CSS class of the list.
    /// </summary>
    public class SideMenu : System.Web.UI.Control
    {
        public string MenuAttributer
        {
            get { return (string)ViewState["MenuAttributer"] ?? ""; }
            set { ViewState["MenuAttributer"] = value; }
        }

        public object DataSource { get; set; }

        private string Html
        {
            get { return (string)ViewState["Html"] ?? ""; }
            set { ViewState["Html"] = value; }
        }

        public override void DataBind()
        {
            base.DataBind();
            DataTable table = DataSource as DataTable;
            // Any value other than page, article or pic, including none, is handled as a product
            // menu.
            string attributer = MenuAttributer.ToLowerInvariant();
            string textColumn = "ClassName";
            string idColumn;
            string typeCode;
            switch (attributer)
            {
                case "page":
                    textColumn = "Title";
                    idColumn = "SinglePageId";
                    typeCode = "0";
                    break;
                case "article":
                    idColumn = "ArticleClassId";
                    typeCode = "1";
                    break;
                case "pic":
                    idColumn = "PicClassId";
                    typeCode = "2";
                    break;
                default:
                    idColumn = "ProductClassId";
                    typeCode = "3";
                    break;
            }
            StringBuilder html = new StringBuilder();
            if (table != null)
                AppendLevel(html, table, textColumn, idColumn, typeCode, "0", HttpUtility.HtmlAttributeEncode("sideMenu " + attributer), 0);
            Html = html.ToString();
        }

        private static void AppendLevel(StringBuilder html, DataTable table, string textColumn, string idColumn, string typeCode, string parentId, string cssClass, int level)
        {
            // Nesting deeper than the row count can only come from ParentId links that form a
            // cycle, so this stops the recursion there.
            if (level > table.Rows.Count)
                return;
            bool open = false;
            foreach (DataRow row in table.Rows)
            {
                if (row["ParentId"].ToString() != parentId)
                    continue;
                // The ul is opened only on the first child found, so a row without children gets
                // no empty list. For example, rows 1 (parent 0) and 2 (parent 1) give a ul holding
                // li 1, which holds a nested ul with li 2.
                if (!open)
                {
                    html.Append(cssClass != null ? "<ul class=\"" + cssClass + "\">" : "<ul>");
                    open = true;
                }
                html.AppendFormat("<li><a href=\"{0}\">{1}</a>", Function.ClassUrl(row["FileName"].ToString(), typeCode), HttpUtility.HtmlEncode(row[textColumn].ToString()));
                AppendLevel(html, table, textColumn, idColumn, typeCode, row[idColumn].ToString(), null, level + 1);
                html.Append("</li>");
            }
            if (open)
                html.Append("</ul>");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(Html);
        }
    }
}
