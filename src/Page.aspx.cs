/*
 * Renders one content page, chosen by the FileName query value and the current language, with its
 * side menu, breadcrumb and a member-role gate. Page_PreInit uses the same FileName to pick a
 * page-specific master, falling back to the culture's Page.master and then to the Default master.
 * Page_Load calls Bind on every request. Bind checks FileName, loads the page row, binds the side
 * menu from pages that share its MenuId, builds the breadcrumb, and swaps panels according to the
 * menu's Encrypt value. An invalid name or a missing row is answered with Website.Response404.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelsaVio.Web;
using PelsaVio.Data;

public partial class Page : System.Web.UI.Page
{
    #region PreInit
    protected override void InitializeCulture() //页面本地化语言
    {
        UICulture = Website.GetUICulture();
    }
    private void Page_PreInit(object sender, EventArgs e) //在使用 Master 页的页上动态设置 Master 页属性。
    {
        // A missing FileName becomes an empty string, which the pattern below accepts.
        string FileName = (Request.QueryString["FileName"] ?? "").Trim(); //获取FileName
        string Language = Website.GetLanguage();

        string uiCulture = Website.GetUICulture();
        string MasterPath = string.Format("~/Master/{0}", uiCulture); //Master模板的目录
        string TheMasterPageFile1 = string.Format("{0}/{1}-0_{2}.master", MasterPath, FileName, Language);
        // Allows only lowercase letters, digits and underscores, up to 30 characters, before the
        // value goes into a master path. For example, about_us looks for
        // about_us-0_{language}.master in the culture folder.
        bool FileNameRegex = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
        if (FileNameRegex && FSO.FileValid(Server.MapPath(TheMasterPageFile1))) //页面专用模板存在确定使用此模板
        {
            this.MasterPageFile = TheMasterPageFile1;
        }
        else
        {
            string TheMasterPageFile = string.Format("{0}/Page.master", MasterPath);
            if (FSO.FileValid(Server.MapPath(TheMasterPageFile)))
            {
                this.MasterPageFile = TheMasterPageFile;
            }
            else //找不到模板(防止模板出错后，至少还可以浏览网站)
            {
                this.MasterPageFile = "~/Master/Default/Page.master";
            }
        }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binds on every request, postbacks included.
        Bind();
    }

    #region 绑定动态数据
    protected void Bind()
    {
        string FileName = (Request.QueryString["FileName"] ?? "").Trim(); //获取FileName
        // Same check as in Page_PreInit; the checked value is then placed inside the query below.
        bool FileNameRegex = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
        if (FileNameRegex)
        {
            DbFactory factory = new DbFactory();
            IDb driverDb = factory.DriverDb();
            driverDb.Open();
            try
            {
                // Takes the first singlePage row with this FileName and language; a null result
                // means there is no such page.
                DataRow myRow = driverDb.TopRow("MenuId,Title,PageContent,SinglePageId", "singlePage", string.Format("FileName='{0}' AND SiteLanguage={1}", FileName, Website.GetLanguage()), "");
                if (myRow != null)
                {
                    //设置页主内容
                    PageMainContent.Text = (string)myRow["PageContent"];
                    PageMainContentTitle.Text = (string)myRow["Title"];
                    //设置页面标题
                    this.Title = string.Format("{0} - {1}", (string)myRow["Title"], Website.GetHtmlValue("WebsiteTitle"));
                    //配置侧边菜单
                    DataTable PageSideMenuTable = driverDb.DataTable("Title,FileName,ParentId,SinglePageId", "SinglePage", string.Format("MenuId={0}", (string)myRow["MenuId"]), "OrderId ASC");

                    PageSideMenu.MenuAttributer = "page"; //栏目CSS标识设置
                    // The side menu is filled from every page that shares this page's MenuId, in
                    // OrderId order, and the same table is used again for the breadcrumb.
                    PageSideMenu.DataSource = PageSideMenuTable;
                    PageSideMenu.DataBind();
                    //配置导航地图
                    string Link;
                    if (Website.IsURLRewriter()) //判断是否开启URL重写
                    {
                        Link = string.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
                    }
                    else
                    {
                        Link = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    // The trail after the home link is built by Function.PopulateSiteMapPath from
                    // the same table of sibling pages and this page's SinglePageId.
                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", Link, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), Function.PopulateSiteMapPath(PageSideMenuTable, "Title", "SinglePageId", "ParentId", (string)myRow["SinglePageId"], "FileName", "0"));

                    PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
                    // The Encrypt value of the page's menu row is read directly, so a menu row
                    // must exist for the MenuId.
                    DataRow prow = driverDb.TopRow("Encrypt", "menu", string.Format("MenuId={0}", ((string)myRow["MenuId"])), "");
                    // The role string is 0_ followed by the page id and a comma, for example 0_25,
                    // for page 25.
                    string RoleString = string.Format("0_{0},", (string)myRow["SinglePageId"]);
                    // When RoleValidate returns true, the login prompt replaces the content panel;
                    // otherwise the content stays visible.
                    if (PelsaVio.Web.MemberLogin.RoleValidate((string)prow["Encrypt"], RoleString))
                    {
                        NoLoginPanel.Visible = true;
                        LoginPanel.Visible = false;
                    }
                }
                else
                {
                    driverDb.Close();
                    // Unknown page name for this language; the finally block below also calls
                    // Close.
                    Website.Response404();
                }
            }
            finally
            {
                // Runs on every way out of the try block, including exceptions from the queries.
                driverDb.Close();
            }
        }
        else
        {
            // A FileName that fails the pattern never reaches the database.
            Website.Response404();
        }
    }
    #endregion
}
