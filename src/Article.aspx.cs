/*
 * Renders the public article list for one article class, chosen by the FileName query value.
 * Page_PreInit picks a master page from the UI culture folder before any controls exist. Page_Load
 * then sets up the pager from site settings. Bind looks up the class, fills the side menu,
 * site-map trail and one page of articles, and switches the login panels. Paging runs through the
 * pager events: PageChanging stores the new index and PageChanged calls Bind again. The master
 * choice and Bind both accept only names of up to 30 lowercase letters, digits or underscores.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelsaVio.Data;
using PelsaVio.Web;
using PelsaVio.Control;
using Wuqi.Webdiyer;
using System.Data.SqlClient;

public partial class Article : System.Web.UI.Page
{
    /// <summary>
    /// Default date pattern. Page_Load overwrites it with the ArticleDateTimeFormat setting, but
    /// only when the page size setting before it converts without error.
    /// </summary>
    protected string dateTimeFormat = "yyyy/MM/dd";
    /// <summary>
    /// Stays null until Bind finds the class, then holds that class's ClassName.
    /// </summary>
    protected string articleListTitle;

    /// <summary>
    /// The UI culture set here also names the master page folder used in Page_PreInit, so both come
    /// from Website.GetUICulture.
    /// </summary>
    protected override void InitializeCulture()
    {
        UICulture = Website.GetUICulture();
    }

    /// <summary>
    /// MasterPageFile can only be assigned this early in the page life cycle, which is why the
    /// choice is made in PreInit rather than in Page_Load.
    /// </summary>
    private void Page_PreInit(object sender, EventArgs e)
    {
        string _FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string _SiteLanguage = Website.GetLanguage();


        //主题风格目录
        string _urlUICulture = "~/Master/" + Website.GetUICulture();

        // For articles only the list-style master "-1_" is tried before the page-type default.
        // Here the name check sits inside the first condition.
        string _newMasterPageFile = _urlUICulture + "/" + _FileName + "-1_" + _SiteLanguage + ".master";

        // The regex runs first, so a name with slashes or dots never reaches Server.MapPath.
        // Example: FileName "news" looks for "~/Master/<culture>/news-1_<language>.master". An
        // empty name also passes the regex and looks for "-1_<language>.master".
        if (Strings.RegexValid(_FileName, "^[a-z0-9_]{0,30}$") && FSO.FileValid(Server.MapPath(_newMasterPageFile)))
        {
            MasterPageFile = _newMasterPageFile;
        }
        else
        {
            // Fallback order is the culture's Article.master, then the culture's Page.master, then
            // the Default folder's Page.master, which is used without an existence check.
            _newMasterPageFile = _urlUICulture + "/Article.master";
            if (FSO.FileValid(Server.MapPath(_newMasterPageFile)))
            {
                MasterPageFile = _newMasterPageFile;
            }
            else
            {
                _newMasterPageFile = _urlUICulture + "/Page.master";
                if (FSO.FileValid(Server.MapPath(_newMasterPageFile)))
                {
                    MasterPageFile = _newMasterPageFile;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        //获取Url参数
        string _FileName = (Request.QueryString["FileName"] ?? "").Trim();


        //列表控件
        ArticleListPager.EnableUrlRewriting = Website.IsURLRewriter();
        // %FileName% and %Language% are filled from the query string by the pager, and {0}
        // receives the page number.
        ArticleListPager.UrlRewritePattern = "./%FileName%-1_%Language%" + "_{0}." + Website.HTMLExtension();

        // This starting count is replaced by the real count in Bind before the list is paged.
        ArticleListPager.RecordCount = 583640;
        // Each of these resource keys must exist in WebResourcesGlobal, because ToString is called
        // on the lookup result directly.
        ArticleListPager.PageIndexOutOfRangeErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
        ArticleListPager.InvalidPageIndexErrorMessage = this.GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
        ArticleListPager.SubmitButtonText = this.GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

        try
        {
            // A missing or non-numeric page size leaves the pager's own size and the default date
            // format. If the page size fails, the date format is not read either.
            ArticleListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ArticlePageSize"));
            dateTimeFormat = Website.GetMenuConfigHtmlValue("ArticleDateTimeFormat");
        }
        catch { }
        // On postback Bind runs here. A page change also calls Bind from PageChanged, so that
        // request queries twice.
        if (IsPostBack)
        {
            Bind();
        }

    }

    /// <summary>
    /// Does the whole lookup on one connection: the class row, all classes of the same menu, the
    /// article count, one page of articles, and the menu's role data. A name that fails the
    /// pattern, or matches no class in the current language, ends in Website.Response404.
    /// </summary>
    protected void Bind()
    {

        //获取Url参数
        string _FileName = (Request.QueryString["FileName"] ?? "").Trim();

        //url参数格式验证
        bool _validFileName = Strings.RegexValid(_FileName, "^[a-z0-9_]{0,30}$");
        // Only names matching the pattern are spliced into the WHERE text below. Any other name
        // gets a 404 without the database being opened.
        if (_validFileName)
        {
            //分类栏目
            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            _db.Open();
            // The filter combines FileName with the current SiteLanguage, so the same FileName can
            // exist once per language. A null result takes the else branch.
            DataRow _dr = _db.TopRow("MenuId,ClassName,ArticleClassId", "articleClass", "FileName='" + _FileName + "' AND SiteLanguage=" + Website.GetLanguage() + " ", "");
            if (_dr != null)
            {
                Page.Title = (string)_dr["ClassName"] + " - " + Website.GetHtmlValue("WebsiteTitle");
                //文章列表标题
                articleListTitle = (string)_dr["ClassName"];
                //文章分类表
                DataTable _dt = _db.DataTable("ClassName,FileName,ParentId,ArticleClassId", "articleClass", "MenuId=" + (string)_dr["MenuId"], "OrderId ASC");
                PageSideMenu.MenuAttributer = "article";
                PageSideMenu.DataSource = _dt;
                PageSideMenu.DataBind();

                //首页
                string _indexURL;
                // The home link follows the same rewriting switch as the pager:
                // index_<language>.<extension> when rewriting is on,
                // Index.aspx?Language=<language> when it is off.
                if (Website.IsURLRewriter())
                {
                    _indexURL = "index_" + Website.GetLanguage() + "." + Website.HTMLExtension();
                }
                else
                {
                    _indexURL = "Index.aspx?Language=" + Website.GetLanguage();
                }
                //网站地图主栏目
                SiteMapPath.Text = "<a href=\"" + _indexURL + "\" >" + this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName") + "</a>" + Function.PopulateSiteMapPath(_dt, "ClassName", "ArticleClassId", "ParentId", (string)_dr["ArticleClassId"], "FileName", "1");//网站地图

                //文章信息列表
                string _articleClassId = (string)_dr["ArticleClassId"];
                // Passing true includes the class itself together with all its descendants, so a
                // parent class lists articles from every subclass.
                string _childIdList = Function.ChildIdList(_dt, "ArticleClassId", "ParentId", _articleClassId, true);
                // The IN list holds the class and its descendants taken from _dt, and MenuId keeps
                // the match inside the same menu.
                string _strSqlWhere = "MenuId=" + (string)_dr["MenuId"] + " AND ArticleClassId IN(" + _childIdList + ")";

                // The record count is set before paging so the pager can clamp CurrentPageIndex to
                // the real number of pages.
                ArticleListPager.RecordCount = _db.Scalar("count(ArticleId)", "ArticleList", _strSqlWhere);
                // The arguments are the field list, table, filter, sort, current page index, page
                // size and the key column ArticleId used for splitting. The page index is the one
                // PageChanging stored.
                DataTable _dt2 = _db.DataTablePageSplit("[ClassName],[FileName],[ArticleId],[Title],[Author],[AddTime]", "ArticleList", _strSqlWhere, "AddTime DESC,ArticleClassId ASC,OrderId ASC", ArticleListPager.CurrentPageIndex.ToString(), ArticleListPager.PageSize.ToString(), "ArticleId");
                ArticleList.DataSource = _dt2;
                ArticleList.DataBind();
                PleaseLogin.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();

                //登录权限验证
                DataRow _drRole = _db.TopRow("Encrypt", "menu", "MenuId=" + (string)_dr["MenuId"], "");
                // Article rights are keyed per class with the suffix "a": "1_<ArticleClassId>_a".
                string _encrypt = "1_" + (string)_dr["ArticleClassId"] + "_a";
                // When RoleValidate accepts the code against the menu's Encrypt value, the visitor
                // panel is shown and the member panel hidden. Otherwise both panels keep their
                // markup visibility.
                if (PelsaVio.Web.MemberLogin.RoleValidate((string)_drRole["Encrypt"], _encrypt))
                {
                    NoLoginPanel.Visible = true; //游客登录页面层
                    LoginPanel.Visible = false; //会员登录用户层
                }
                // Close runs on both branches, so the connection is released before any
                // Response404.
                _db.Close();
            }
            else
            {
                _db.Close();
                Website.Response404();
            }
        }
        else
        {
            Website.Response404();
        }
    }

    protected void ArticleListPager_PageChanged(object src, EventArgs e)
    {
        Bind();
    }

    /// <summary>
    /// PageChanging stores the new index first, so the Bind in PageChanged fetches the requested
    /// page.
    /// </summary>
    protected void ArticleListPager_PageChanging(Object src, PageChangingEventArgs e)
    {
        ArticleListPager.CurrentPageIndex = e.NewPageIndex;
    }
}
