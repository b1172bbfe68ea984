/*
 * Shows one product class's products as a paged grid in the site's current language, with the
 * class chosen by the FileName query value. Page_PreInit picks the master page before anything
 * else runs. Page_Load reads layout settings from menu config and sizes the pager and grid, then
 * calls Bind on postback. Bind loads the class row, builds the title, side menu, breadcrumb and
 * product page, and sets the login panels. Any FileName that fails the pattern, or that matches no
 * class row, ends in a 404.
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

public partial class Product : System.Web.UI.Page
{
    /// <summary>
    /// Set to the class name only when Bind finds a matching row; otherwise it stays null.
    /// </summary>
    protected string productListTitle;

    #region 内容设置
    /// <summary>
    /// These defaults stay in place when menu config can't be read; with these values a page holds
    /// 5 x 3 = 15 products.
    /// </summary>
    protected int _rowNum = 5;  //每页行数
    protected int _columnsNum = 3;//每页列数
    protected int _width = 100; //缩略图宽度
    protected int _height = 100;//缩略图高度
    protected int _titleLength = 10;//标题长度
    protected int _shortContentLength = 30;//简介长度
    protected string _moneyUnit = "￥";//货币单位
    #endregion

    #region PreInit
    /// <summary>
    /// InitializeCulture runs before PreInit, so resources and master lookups below already use
    /// this culture.
    /// </summary>
    protected override void InitializeCulture() //页面本地化语言
    {
        UICulture = Website.GetUICulture();
    }
    private void Page_PreInit(object sender, EventArgs e) //在使用 Master 页的页上动态设置 Master 页属性。
    {
        // A missing value becomes an empty string, which still passes the pattern because it
        // allows zero characters.
        string FileName = (Request.QueryString["FileName"] ?? "").Trim(); //获取FileName
        string Language = Website.GetLanguage();

        string uiCulture = Website.GetUICulture();
        string MasterPath = string.Format("~/Master/{0}", uiCulture); //Master模板的目录
        // For example, FileName abc gives ~/Master/{culture}/abc-3_{language}.master, a template
        // for that single class.
        string TheMasterPageFile1 = string.Format("{0}/{1}-3_{2}.master", MasterPath, FileName, Language);
        // Only lower-case letters, digits and underscores, at most 30 of them, are allowed to
        // reach Server.MapPath below.
        bool FileNameRegex = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
        if (FileNameRegex && FSO.FileValid(Server.MapPath(TheMasterPageFile1))) //栏目专用模板存在确定使用此模板
        {
            this.MasterPageFile = TheMasterPageFile1;
        }
        else
        {
            string TheMasterPageFile = string.Format("{0}/Product.master", MasterPath);
            if (FSO.FileValid(Server.MapPath(TheMasterPageFile)))
            {
                this.MasterPageFile = TheMasterPageFile;
            }
            else
            {
                TheMasterPageFile = string.Format("{0}/Page.master", MasterPath);
                if (FSO.FileValid(Server.MapPath(TheMasterPageFile)))
                {
                    this.MasterPageFile = TheMasterPageFile;
                }
                else //找不到模板(防止模板出错后,至少还可以浏览网站)
                {
                    // This final path is used without an existence check, so the page always gets
                    // some master.
                    this.MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        ProductListPager.EnableUrlRewriting = Website.IsURLRewriter(); //动态设置翻页模板
        // %FileName% and %Language% are filled in by the pager, and {0} receives the page number.
        ProductListPager.UrlRewritePattern = "./%FileName%-3_%Language%_{0}." + Website.HTMLExtension();
        ProductListPager.RecordCount = 583640;
        ProductListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
        ProductListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
        ProductListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

        try
        {
            // If any conversion throws, the assignments after it are skipped, while the ones
            // before keep their config values. For example, a bad ProductListWidth leaves rows and
            // columns from config but width, height, lengths and unit at their defaults.
            _rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductRowNum"));
            _columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductColumnsNum"));
            _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListWidth"));
            _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListHeight"));
            _titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListTitleLength"));
            _shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductListShortContentLength"));
            _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        }
        catch { }
        // Computed after config so the page size always matches the grid shape, for example 4 rows
        // x 2 columns gives 8.
        ProductListPager.PageSize = _rowNum * _columnsNum;
        ProductList.RepeatColumns = _columnsNum;
        if (IsPostBack)
        {
            Bind();
        }
    }
    #region 绑定动态数据
    protected void Bind()
    {
        string FileName = (Request.QueryString["FileName"] ?? "").Trim(); //获取FileName
        // This repeats the PreInit check because Bind can run without it. A failing value goes
        // straight to the 404 branch.
        bool FileNameRegex = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
        if (FileNameRegex)
        {
            DbFactory factory = new DbFactory();
            IDb driverDb = factory.DriverDb();
            driverDb.Open();
            // When no class has this FileName in the current language, the null row leads to
            // closing the connection and sending a 404.
            DataRow myRow = driverDb.TopRow("MenuId,ClassName,ProductClassId", "productClass", string.Format("FileName='{0}' AND SiteLanguage={1} ", FileName, Website.GetLanguage()), "");
            if (myRow != null)
            {
                //设置页面标题
                this.Title = string.Format("{0} - {1}", (string)myRow["ClassName"], Website.GetHtmlValue("WebsiteTitle"));
                //设置页主内容标题
                productListTitle = (string)myRow["ClassName"];
                PageMainContentTitle.Text = (string)myRow["ClassName"];
                //配置侧边菜单
                DataTable PageSideMenuTable = driverDb.DataTable("ClassName,FileName,ParentId,ProductClassId", "productClass", string.Format("MenuId={0}", (string)myRow["MenuId"]), "OrderId ASC");

                PageSideMenu.MenuAttributer = "product"; //栏目CSS标识设置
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
                SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", Link, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), Function.PopulateSiteMapPath(PageSideMenuTable, "ClassName", "ProductClassId", "ParentId", (string)myRow["ProductClassId"], "FileName", "3"));

                string ProductClassId = (string)myRow["ProductClassId"];
                // The ids in this list go into IN(...), so the count and the page query cover the
                // same set of classes.
                string ProductClassIdList = Function.ChildIdList(PageSideMenuTable, "ProductClassId", "ParentId", ProductClassId, true);
                string Criteria = string.Format("MenuId={0} AND ProductClassId IN({1})", (string)myRow["MenuId"], ProductClassIdList);
                // The count uses the same Criteria as the page query, so the pager's total always
                // matches the rows it pages through.
                ProductListPager.RecordCount = driverDb.Scalar("count(ProductId)", "ProductList", Criteria);
                // Rows are ordered newest first. CurrentPageIndex and PageSize give the page and
                // the size of the slice.
                DataTable ProductListTable = driverDb.DataTablePageSplit("ClassName,ProductId,ProductName,ProductNumber,Price,PicPathSmall,ProductShortContent,FileName", "ProductList", Criteria, "AddTime DESC,ProductClassId ASC,OrderId ASC", ProductListPager.CurrentPageIndex.ToString(), ProductListPager.PageSize.ToString(), "ProductId");
                ProductList.DataSource = ProductListTable;
                ProductList.DataBind();

                PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
                DataRow prow = driverDb.TopRow("Encrypt", "menu", string.Format("MenuId={0}", ((string)myRow["MenuId"])), "");
                // For a class id of 12, the role string is 3_12_a.
                string RoleString = string.Format("3_{0}_a", (string)myRow["ProductClassId"]);
                // Only a true result changes the panels; otherwise both keep the visibility set in
                // the markup.
                if (PelsaVio.Web.MemberLogin.RoleValidate((string)prow["Encrypt"], RoleString))
                {
                    NoLoginPanel.Visible = true;
                    LoginPanel.Visible = false;
                }
                driverDb.Close();
            }
            else
            {
                driverDb.Close();
                Website.Response404();
            }
        }
        else
        {
            Website.Response404();
        }
    }
    #endregion

    #region 分页
    protected void ProductListPager_PageChanged(object src, EventArgs e)
    {
        Bind();
    }
    /// <summary>
    /// This sets the new index before PageChanged calls Bind, which reads CurrentPageIndex to
    /// choose the page of rows.
    /// </summary>
    protected void ProductListPager_PageChanging(Object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        ProductListPager.CurrentPageIndex = e.NewPageIndex;
    }
    #endregion
}
