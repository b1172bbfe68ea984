/*
 * Serves a single article page. The master page is chosen first from the query string, and then
 * the article row fills the title, author, time, body, side menu and breadcrumb. Page_PreInit uses
 * FileName and Id only to build candidate master file paths, which are checked for existence. Bind
 * checks the same values against patterns before any query. It uses one connection, closed in
 * finally, and sends a 404 for bad parameters or a missing article.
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
using PelsaVio.Data;
using PelsaVio.Web;

public partial class ArticleDetail : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// 设置界面语言
    /// </summary>
    protected override void InitializeCulture()
    {
        // UICulture is set here so that the master folder chosen in Page_PreInit and the global
        // resource texts read in Bind follow the site's culture.
        UICulture = Website.GetUICulture();
    }


    /// <summary>
    /// Page_PreInit事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_PreInit(object sender, EventArgs e)
    {
        string _fileName = (Request.QueryString["FileName"] ?? "").Trim();
        string _siteLanguage = Website.GetLanguage();
        string _articleId = (Request.QueryString["Id"] ?? "").Trim();
        string _masterBasePath = string.Format("~/Master/{0}", Website.GetUICulture());

        // Candidates run from most to least specific, and the first file that exists wins. For
        // example, FileName=news, Id=12 and language 1 try "news-D1_12_1.master", then
        // "news-D1_1.master", then "news-1_1.master", then the culture's ArticleDetail.master,
        // then its Page.master.
        string _masterPageFile = string.Format("{0}/{1}-D1_{2}_{3}.master", _masterBasePath, _fileName, _articleId, _siteLanguage);

        if (FSO.FileValid(Server.MapPath(_masterPageFile)))
        {
            MasterPageFile = _masterPageFile;
            return;
        }
        
        _masterPageFile = string.Format("{0}/{1}-D1_{2}.master", _masterBasePath, _fileName, _siteLanguage);

        if (FSO.FileValid(Server.MapPath(_masterPageFile)))
        {
            MasterPageFile = _masterPageFile;
            return;
        }

        _masterPageFile = string.Format("{0}/{1}-1_{2}.master", _masterBasePath, _fileName, _siteLanguage);

        if (FSO.FileValid(Server.MapPath(_masterPageFile)))
        {
            MasterPageFile = _masterPageFile;
            return;
        }

        _masterPageFile = string.Format("{0}/ArticleDetail.master", _masterBasePath);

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

        // This last fallback is assigned without an existence check, so the default folder's
        // Page.master has to be present.
        MasterPageFile = "~/Master/Default/Page.master";
    }

    /// <summary>
    /// Page_Load事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Bind();
    }


    /// <summary>
    /// 绑定 
    /// </summary>
    protected void Bind()
    {
        string fileName = (Request.QueryString["FileName"] ?? "").Trim();
        string articleId = (Request.QueryString["Id"] ?? "").Trim();
        // FileName may be empty or up to 30 lowercase letters, digits or underscores. Id must be 1
        // to 10 digits. These patterns limit what reaches the filter text built below from the
        // same values.
        bool paramValid = PelsaVio.Web.Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$") && PelsaVio.Web.Strings.RegexValid(articleId, "^[0-9]{1,10}$");

        if (paramValid)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            try
            {
                // Every column read from this row is cast to string, including MenuId and AddTime,
                // so the driver must return them as text.
                DataRow articleRow = db.TopRow("MenuId,ClassName,ArticleClassId,Title,ArticleContent,Author,AddTime", "articleList", string.Format("FileName='{0}' AND ArticleId={1}  AND SiteLanguage={2}", fileName, articleId, Website.GetLanguage()), "");

                if (articleRow != null)
                {
                    string dateTimeFormat = Website.GetMenuConfigHtmlValue("ArticleDateTimeFormat");

                    // The parts are ordered article title, class name, site title, e.g. "Hello -
                    // News - MySite".
                    Page.Title = string.Format("{2} - {0} - {1}", (string)articleRow["ClassName"], Website.GetHtmlValue("WebsiteTitle"), (string)articleRow["Title"]);

                    ArticleTitle.Text = (string)articleRow["Title"];
                    Author.Text = GetGlobalResourceObject("WebResourcesGlobal", "ArticleAuthorText").ToString() + (string)articleRow["Author"];
                    // AddTime text is parsed under the current culture and reformatted with the
                    // configured ArticleDateTimeFormat. Text that does not parse throws.
                    AddTime.Text = GetGlobalResourceObject("WebResourcesGlobal", "ArticleAddTimeText").ToString() + Convert.ToDateTime((string)articleRow["AddTime"]).ToString(dateTimeFormat);
                    ArticleContent.Text = (string)articleRow["ArticleContent"];

                    // One query over the menu's classes in OrderId order feeds both the side menu
                    // and the breadcrumb.
                    DataTable classTable = db.DataTable("ClassName,FileName,ParentId,ArticleClassId", "articleClass", string.Format("MenuId={0}", (string)articleRow["MenuId"]), "OrderId ASC");
                    PageSideMenu.MenuAttributer = "article";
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
                    // The breadcrumb is the index link, then the class path that
                    // Function.PopulateSiteMapPath builds from classTable starting at the
                    // article's class, then "&gt;" and the content label.
                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}&gt;{3}", indexUrl, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), Function.PopulateSiteMapPath(classTable, "ClassName", "ArticleClassId", "ParentId", (string)articleRow["ArticleClassId"], "FileName", "1"), GetGlobalResourceObject("WebResourcesGlobal", "SiteMapPathContentText").ToString());

                    PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();

                    DataRow menuRow = db.TopRow("Encrypt", "menu", string.Format("MenuId={0}", (string)articleRow["MenuId"]), "");

                    // The code has the form "1_<ArticleClassId>_b", e.g. class 7 gives "1_7_b". It
                    // is checked together with the menu's Encrypt value.
                    string code = string.Format("1_{0}_b", (string)articleRow["ArticleClassId"]);

                    // When RoleValidate returns true, the no-login panel replaces the login panel.
                    // Otherwise the markup's visibility stays.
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
                db.Close();
            }
        }
        else
        {
            // Parameters that fail the patterns never reach the database.
            Website.Response404();
        }
    }
}
