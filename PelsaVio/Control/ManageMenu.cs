/*
 * Builds the back office's menu HTML for the level set in Level. OnInit first stores a valid
 * MenuId from the query string as a cookie. Render then does one of two things: it lists the
 * content menus of the edited language (Top), or it walks the XML menu tree (Left, Main), keeping
 * only entries whose right name passes ManagerLogin.ValidateRole. Either way the result is wrapped
 * in a div whose class carries the level name.
 */
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Xml;
using PelsaVio.Data;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// The back office's menus, drawn from App_Data/ManageMenuTree.xml and, for content, from the
    /// menu table of the language being edited. Level "Top" lists the site's content menus with their
    /// module pages, "Left" the top menus of the tree, "Main" the system pages under them. Only the entries
    /// the manager's rights allow (A_/B_/C_ + href; the content menus: A_ContentManage.aspx) are shown. Opening a content menu
    /// (?MenuId=n) keeps its id in the cookie that ManageSiteInfo.GetMenuId() reads.
    /// </summary>
    public class ManageMenu : System.Web.UI.Control
    {
        /// <summary>
        /// One array per content module, indexed by a menu's Attributer value. Each array holds
        /// pairs of page file and link text, which RenderContent reads two at a time. For example,
        /// Attributer 1 gives two links, Article.aspx and ArticleClass.aspx, each with the menu's
        /// id appended as MenuId.
        /// </summary>
        static readonly string[][] ModulePages = {
            new[] { "Page.aspx", "单页内容", "PageChild.aspx", "子页面" },
            new[] { "Article.aspx", "文章管理", "ArticleClass.aspx", "文章分类" },
            new[] { "Pic.aspx", "图片管理", "PicClass.aspx", "图片分类" },
            new[] { "ProductList.aspx", "产品管理", "ProductClass.aspx", "产品分类", "Product.aspx", "产品属性", "OrderList.aspx", "订单管理", "DeliveryConfig.aspx", "配送方式", "PaymentConfig.aspx", "支付方式" },
            new[] { "MessageList.aspx", "留言管理" },
            new[] { "JobList.aspx", "招聘职位", "Job.aspx", "招聘设置", "ResumeList.aspx", "简历管理" } };

        public string Level { get; set; }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            HttpContext context = HttpContext.Current;
            if (!ManagerLogin.Validate()) return;
            string menuId = context.Request.QueryString["MenuId"];
            // Only one to ten digits are accepted, so nothing else is ever stored as the menu id.
            if (menuId != null && Regex.IsMatch(menuId, "^[0-9]{1,10}$"))
            {
                HttpCookie cookie = new HttpCookie("MenuId", menuId);
                context.Response.Cookies.Set(cookie);
                // Setting the request cookie too lets code that reads Request.Cookies later in
                // this same request see the new id.
                context.Request.Cookies.Set(cookie);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder html = new StringBuilder();
            if (Level == "Top")
                RenderContent(html);
            else
            {
                XmlDocument tree = new XmlDocument();
                tree.Load(HttpContext.Current.Server.MapPath("~/App_Data/ManageMenuTree.xml"));
                foreach (XmlElement top in tree.SelectNodes("Doc/TopMenu"))
                {
                    // A top menu the manager may not open is skipped together with all its left
                    // and main entries.
                    if (!Allowed("A_", top)) continue;
                    if (Level == "Left")
                    {
                        // Left links each top menu to the first MainMenu of its first LeftMenu, or
                        // to Default.aspx when there is none; the B_ and C_ rights of that entry
                        // are not checked at this level.
                        XmlElement first = (XmlElement)top.SelectSingleNode("LeftMenu/MainMenu");
                        html.AppendFormat("<a href=\"{0}\">{1}</a> ", first == null ? "Default.aspx" : Url(first), top.GetAttribute("text"));
                        continue;
                    }
                    // Each allowed LeftMenu becomes a dl and its allowed MainMenu entries become
                    // the dd links; an allowed LeftMenu with no allowed entries still gives a dl
                    // holding only its title.
                    foreach (XmlElement left in top.SelectNodes("LeftMenu"))
                    {
                        if (!Allowed("B_", left)) continue;
                        html.AppendFormat("<dl><dt>{0}</dt>", left.GetAttribute("text"));
                        foreach (XmlElement main in left.SelectNodes("MainMenu"))
                            if (Allowed("C_", main))
                                html.AppendFormat("<dd><a href=\"{0}\">{1}</a></dd>", Url(main), main.GetAttribute("text"));
                        html.Append("</dl>");
                    }
                }
            }
            writer.Write("<div class=\"ManageMenu " + Level + "Menu\">" + html + "</div>");
        }

        private void RenderContent(StringBuilder html)
        {
            // Without the content right nothing is appended, so the Top div comes out empty.
            if (!ManagerLogin.ValidateRole("A_ContentManage.aspx")) return;
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataTable menus = db.DataTable("MenuId,MenuName,Attributer", "menu", "Attributer<901 AND SiteLanguage=" + ManageSiteInfo.SiteLanguage(), "Location ASC, OrderId ASC,MenuId ASC");
            db.Close();
            foreach (DataRow menu in menus.Rows)
            {
                int type = (int)menu["Attributer"];
                // Attributer values with no row in ModulePages, negative or 6 and over, give no
                // entry.
                if (type < 0 || type >= ModulePages.Length) continue;
                html.AppendFormat("<dl><dt>{0}</dt>", HttpUtility.HtmlEncode(menu["MenuName"].ToString()));
                for (int i = 0; i < ModulePages[type].Length; i += 2)
                    html.AppendFormat("<dd><a href=\"{0}?MenuId={1}\">{2}</a></dd>", ModulePages[type][i], menu["MenuId"], ModulePages[type][i + 1]);
                html.Append("</dl>");
            }
        }

        private static bool Allowed(string prefix, XmlElement entry)
        {
            // The right name is the prefix followed by the entry's href attribute; an entry
            // without href is checked against the bare prefix.
            return ManagerLogin.ValidateRole(prefix + entry.GetAttribute("href"));
        }

        // The page an entry opens: its url attribute, else its href.
        private static string Url(XmlElement entry)
        {
            return entry.HasAttribute("url") ? entry.GetAttribute("url") : entry.GetAttribute("href");
        }
    }
}
