/*
 * Renders a paged grid of picture entries for one picture class, chosen by the FileName query
 * value. Page_PreInit picks a master page, falling back from a class- and language-specific file
 * to the culture's Pic.master, then its Page.master, then the default Page.master. Page_Load sets
 * up the pager and grid layout from menu configuration and calls Bind only on postback. The
 * pager's PageChanging handler stores the new index before PageChanged rebinds. Bind loads the
 * class, fills the side menu, breadcrumb and current page from the class and its descendants, and
 * sets panel visibility from a role check; an invalid or unknown name yields a 404.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using PelsaVio.Control;
using Wuqi.Webdiyer;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class Pic : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Set to the class name in Bind so the markup can show it.
    /// </summary>
    protected string picListTitle;


    /// <summary>
    /// 设置界面语言
    /// </summary>
    protected override void InitializeCulture()
    {
        // Runs before controls load, so resource lookups on this page use the site's culture.
        UICulture = Website.GetUICulture();
    }


    /// <summary>
    /// Page_PreInit事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_PreInit(object sender, EventArgs e)
    {
        // A missing FileName becomes empty; with FileName "news", culture C and language L, the
        // first candidate is "~/Master/C/news-2_L.master".
        string _fileName = (Request.QueryString["FileName"] ?? "").Trim();
        string _siteLanguage = Website.GetLanguage();
        string _masterBasePath = string.Format("~/Master/{0}", Website.GetUICulture());

        string _masterPageFile = string.Format("{0}/{1}-2_{2}.master", _masterBasePath, _fileName, _siteLanguage);

        // Each candidate is checked on disk and the first existing one wins; the return skips the
        // remaining checks.
        if (FSO.FileValid(Server.MapPath(_masterPageFile)))
        {
            MasterPageFile = _masterPageFile;
            return;
        }

        _masterPageFile = string.Format("{0}/Pic.master", _masterBasePath);

        if (FSO.FileValid(Server.MapPath(_masterPageFile)))
        {
            MasterPageFile = _masterPageFile;
            return;
        }

        _masterPageFile = string.Format("{0}/Page.master", _masterBasePath);

        if (FSO.FileValid(Server.MapPath(_masterPageFile)))
        {
            MasterPageFile = _masterPageFile;
            return;
        }

        // Last fallback, assigned without checking that it exists.
        MasterPageFile = "~/Master/Default/Page.master";
    }

    /// <summary>
    /// Page_Load事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The rewrite pattern mirrors the class file naming, with {0} receiving the page index.
        PicListPager.EnableUrlRewriting = Website.IsURLRewriter();
        PicListPager.UrlRewritePattern = "./%FileName%-2_%Language%_{0}." + Website.HTMLExtension();

        // Bind replaces this with the count of matching rows.
        PicListPager.RecordCount = 583640;
        PicListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
        PicListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
        PicListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

        try
        {
            // If any value fails to convert, the fields after it keep their defaults, while those
            // already read keep their new values.
            _rowNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicRowNum"));
            _columnsNum = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicColumnsNum"));
            _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListWidth"));
            _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListHeight"));
            _titleLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListTitleLength"));
            _shortContentLength = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicListShortContentLength"));
        }
        catch
        { 
        }

        // Items per page equal rows times columns, e.g. the defaults 5 × 3 give 15.
        PicListPager.PageSize = _rowNum * _columnsNum;
        PicList.RepeatColumns = _columnsNum;

        // On the first request Bind is not called from here.
        if (IsPostBack)
        {
            Bind();
        }
    }


    /// <summary>
    /// 绑定 
    /// </summary>
    protected void Bind()
    {
        string fileName = (Request.QueryString["FileName"] ?? "").Trim();
        // Allows only lowercase letters, digits and underscores, up to 30 characters; the empty
        // string also matches.
        bool paramValid = PelsaVio.Web.Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$");

        if (paramValid)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            try
            {
                // Returns the first matching row, or null when no class has this file name in the
                // current language.
                DataRow classRow = db.TopRow("MenuId,ClassName,PicClassId", "picClass", string.Format("FileName='{0}' AND SiteLanguage={1} ", fileName, Website.GetLanguage()), "");
                if (classRow != null)
                {
                    Page.Title = string.Format("{0} - {1}", (string)classRow["ClassName"], Website.GetHtmlValue("WebsiteTitle"));
                    picListTitle = (string)classRow["ClassName"];

                    PageMainContentTitle.Text = picListTitle;

                    // All classes of the same menu, ordered by OrderId; this one table feeds the
                    // side menu, the breadcrumb and the descendant id list.
                    DataTable classTable = db.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", string.Format("MenuId={0}", (string)classRow["MenuId"]), "OrderId ASC");
                    PageSideMenu.MenuAttributer = "pic";
                    PageSideMenu.DataSource = classTable;
                    PageSideMenu.DataBind();

                    string indexUrl = "";
                    if (Website.IsURLRewriter())
                    {
                        indexUrl = string.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
                    }
                    else
                    {
                        indexUrl = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    // The breadcrumb starts with a link to the index page, in rewritten or plain
                    // form, followed by the path built from PicClassId and ParentId links.
                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", indexUrl, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), Function.PopulateSiteMapPath(classTable, "ClassName", "PicClassId", "ParentId", (string)classRow["PicClassId"], "FileName", "2"));


                    string _picClassId = (string)classRow["PicClassId"];
                    // Builds the id list for the IN clause, so pictures in descendant classes are
                    // listed as well.
                    string _childIdList = Function.ChildIdList(classTable, "PicClassId", "ParentId", _picClassId,true);

                    string picListWhere = string.Format("MenuId={0} AND PicClassId IN({1})", (string)classRow["MenuId"],_childIdList);

                    // The count is set before reading CurrentPageIndex so the pager knows how many
                    // pages exist.
                    PicListPager.RecordCount = db.Scalar("count(PicId)", "PicList", picListWhere);

                    // Fetches only the current page, newest first, using PicId as the paging key.
                    DataTable pageTable = db.DataTablePageSplit("ClassName,PicId,Title,PicPathSmall,PicShortContent,FileName", "PicList", picListWhere, "AddTime DESC,PicClassId ASC,OrderId ASC", PicListPager.CurrentPageIndex.ToString(), PicListPager.PageSize.ToString(), "PicId");
                    PicList.DataSource = pageTable;
                    PicList.DataBind();

                    PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();

                    DataRow menuRow = db.TopRow("Encrypt", "menu", string.Format("MenuId={0}", (string)classRow["MenuId"]), "");

                    // The role code combines the fixed prefix 2, the class id and the suffix a,
                    // e.g. class 7 gives "2_7_a".
                    string code = string.Format("2_{0}_a", (string)classRow["PicClassId"]);

                    // When the check passes, NoLoginPanel is shown and LoginPanel hidden;
                    // otherwise both keep their markup defaults.
                    if (PelsaVio.Web.MemberLogin.RoleValidate((string)menuRow["Encrypt"], code))
                    {
                        NoLoginPanel.Visible = true;
                        LoginPanel.Visible = false;
                    }



                }
                else
                {
                    db.Close();
                    Website.Response404();
                }
            }
            finally
            {
                // Runs on every path, so the connection is closed even when Bind throws.
                db.Close();
            }
        }
        else
        {
            Website.Response404();
        }
    }


    /// <summary>
    /// 换页
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void PicListPager_PageChanged(object src, EventArgs e)
    {

        Bind();
    }



    /// <summary>
    /// 采用AspNetPager时的换页处理
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void PicListPager_PageChanging(object src, PageChangingEventArgs e)
    {

        // Storing the index here lets the following PageChanged call to Bind fetch that page.
        PicListPager.CurrentPageIndex = e.NewPageIndex;

    }

    /// <summary>
    /// Defaults used when the menu configuration values cannot be read.
    /// </summary>
    protected int _rowNum = 5;
    protected int _columnsNum = 3;

    protected int _width = 100;
    protected int _height = 100;
    protected int _titleLength = 10;
    protected int _shortContentLength = 30;
}
