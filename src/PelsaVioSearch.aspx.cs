/*
 * Runs a site-wide keyword search across single pages, article, picture and product classes, and
 * article, picture and product items for the current language. Page_Load configures the pager and
 * then calls Bind. Bind takes the keyword from the text box, query string or form, runs one LIKE
 * query per table and builds a link URL for each row. It merges all rows into the first result
 * table, then copies only the current page's slice into the repeater. The pager's PageChanging
 * handler stores the new index and PageChanged calls Bind again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;
using PelsaVio.Data;

public class PelsaVioSearch : System.Web.UI.Page
{
    protected Label SideMenuTitle;
    protected Literal SiteMapPath;
    protected Literal SearchListTitle;
    protected TextBox KeyTextBox;
    protected Button SearchButton;
    protected Repeater SearchList;
    protected Wuqi.Webdiyer.AspNetPager SearchListPager;
    /// <summary>
    /// Default date format kept when the ArticleDateTimeFormat setting cannot be read in Page_Load.
    /// </summary>
    protected string dateTimeFormat = "yyyy/MM/dd";
	protected override void InitializeCulture()
	{
		UICulture = Website.GetUICulture();
	}
    /// <summary>
    /// Uses Search.master from the culture folder if present, then that folder's Page.master, then
    /// the fixed default master.
    /// </summary>
    private void Page_PreInit(object sender, EventArgs e)
    {
        string masterPath = string.Format("~/Master/{0}", Website.GetUICulture());
        string specialPath = string.Format("{0}/Search.master", masterPath);
        if (PelsaVio.Web.FSO.FileValid(Server.MapPath(specialPath)))
        {
            MasterPageFile = specialPath;
        }
        else
        {

            specialPath = string.Format("{0}/Page.master", masterPath);
            if (PelsaVio.Web.FSO.FileValid(Server.MapPath(specialPath)))
            {
                MasterPageFile = specialPath;
            }
            else
            {
                MasterPageFile = "~/Master/Default/Page.master";
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        MaintainScrollPositionOnPostBack = true;
        SearchListPager.EnableUrlRewriting = false;
        SearchListPager.UrlRewritePattern = "./%FileName%-1_%Language%_{0}." + Website.HTMLExtension();
        SearchListPager.RecordCount = 583640;
        // Pager messages and button text come from the WebResourcesGlobal global resource file, so
        // they follow the culture set in InitializeCulture.
        SearchListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
        SearchListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
        SearchListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();
        // If the page-size setting fails to convert, the exception skips the date-format line as
        // well. Both values then keep their earlier ones.
        try
        {
            SearchListPager.PageSize = System.Convert.ToInt32(Website.GetMenuConfigHtmlValue("ArticlePageSize"));
            dateTimeFormat=Website.GetMenuConfigHtmlValue("ArticleDateTimeFormat");
        }
        catch
        { }
        // Bind also runs on postbacks. A page change therefore binds once here with the old index
        // and again in SearchListPager_PageChanged with the new one.
        Bind();
    }
    protected void Bind()
    {
        string keyWord = "";
        // The text box is refilled only when empty. The query-string key is applied first, and a
        // non-empty form field named key then overrides it. With ?key=a and a posted key=b, the
        // box ends up holding b.
        if (KeyTextBox.Text == "" || KeyTextBox.Text == null)
        {
            keyWord = Request.QueryString["key"];
            if (keyWord != null && keyWord != "")
            {
                KeyTextBox.Text = keyWord;
            }
            keyWord = Request.Form["key"];
            if (keyWord != null && keyWord != "")
            {
                KeyTextBox.Text = keyWord;
            }
        }

        keyWord = KeyTextBox.Text.Trim();
        // An empty keyword sets RecordCount to 0 and skips the queries. The repeater is not bound,
        // so it shows nothing unless view state restores earlier items.
        if (keyWord == "" || keyWord == null)
        {
            SearchListPager.RecordCount = 0;
        }
        else
        {
            string indexUrl;
            if (Website.IsURLRewriter())
            {
                indexUrl = string.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
            }
            else
            {
                indexUrl = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }
            // The breadcrumb and title reuse whatever text SideMenuTitle already holds. This
            // method never sets that label.
            SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>>{2}", indexUrl, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), SideMenuTitle.Text);
            this.Page.Title = string.Format("{0} - {1}", SideMenuTitle.Text, Website.GetHtmlValue("WebsiteTitle"));

            // Read once so every row in the loops below uses the same URL style.
            bool isURLRewriter = Website.IsURLRewriter();
            DbFactory db = new DbFactory();
            IDb driverdb = db.DriverDb();
            driverdb.Open();

            try
            {
                // Single quotes are doubled because the keyword is placed inside quoted LIKE
                // patterns. For example, O'Neil becomes O''Neil.
                keyWord = keyWord.Replace("'", "''");
                // This first table becomes the combined result. Rows from the later queries are
                // appended to it, so its columns decide what survives from each source.
                DataTable dt = driverdb.DataTable("Title,FileName", "singlePage", string.Format("(title LIKE '%{0}%' OR PageContent LIKE '%{0}%') AND SiteLanguage={1}", keyWord, Website.GetLanguage()), "");
                // These columns are added so that rows imported later have matching names to copy
                // into. ImportRow matches columns by name, and values in columns the target lacks
                // are dropped.
                dt.Columns.Add("title");
                dt.Columns.Add("fileName");
                dt.Columns.Add("ClassName");
                dt.Columns.Add("id");
                dt.Columns.Add("url");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    dr.BeginEdit();
                    if (isURLRewriter)
                    {
                        // Each result type has its own rewritten-URL code: 0 for single pages, 1
                        // and D1 for article class and article, 2 and D2 for picture class and
                        // picture, 3 and D3 for product class and product. A page with FileName
                        // "about" gets about-0_<lang>.<ext>.
                        dr["url"] = string.Format("{0}-0_{1}.{2}", dr["FileName"].ToString(), Website.GetLanguage(), Website.HTMLExtension());
                    }
                    else
                    {
                        dr["url"] = string.Format("page.aspx?FileName={0}&Language={1}", dr["FileName"].ToString(), Website.GetLanguage());
                    }
                    dr.EndEdit();
                }



                DataTable dt2 = driverdb.DataTable("ClassName,FileName", "articleClass", string.Format("(ClassName LIKE '%{0}%' ) AND SiteLanguage={1}", keyWord, Website.GetLanguage()), "");
                dt2.Columns.Add("url");
                // Renaming ClassName to title makes the class name land in the combined table's
                // title column on import.
                dt2.Columns["ClassName"].ColumnName = "title";
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    DataRow dr = dt2.Rows[i];
                    dr.BeginEdit();
                    if (isURLRewriter)
                    {
                        dr["url"] = string.Format("{0}-1_{1}.{2}", dr["FileName"].ToString(), Website.GetLanguage(), Website.HTMLExtension());
                    }
                    else
                    {
                        dr["url"] = string.Format("Article.aspx?FileName={0}&Language={1}", dr["FileName"].ToString(), Website.GetLanguage());
                    }
                    dr.EndEdit();
                    // The url value computed just above is copied along with the row, so each
                    // imported row keeps the link for its own source.
                    dt.ImportRow(dr);
                }
                DataTable dt3 = driverdb.DataTable("FileName,ArticleId,Title,ClassName", "articleList", string.Format("(Title LIKE '%{0}%' OR ArticleContent LIKE '%{0}%') AND SiteLanguage={1}", keyWord, Website.GetLanguage()), "");
                dt3.Columns.Add("url");
                for (int i = 0; i < dt3.Rows.Count; i++)
                {
                    DataRow dr = dt3.Rows[i];
                    dr.BeginEdit();
                    if (isURLRewriter)
                    {
                        // Placeholder {2} is the article id and comes before the language.
                        // FileName "news" with id 15 gives news-D1_15_<lang>.<ext>.
                        dr["url"] = string.Format("{0}-D1_{2}_{1}.{3}", dr["FileName"].ToString(), Website.GetLanguage(),dr["ArticleId"].ToString(),Website.HTMLExtension());
                    }
                    else
                    {
                        dr["url"] = string.Format("ArticleDetail.aspx?FileName={0}&Language={1}&Id={2}", dr["FileName"].ToString(), Website.GetLanguage(), dr["ArticleId"].ToString());
                    }
                    dr.EndEdit();
                    dt.ImportRow(dr);
                }


                DataTable dt4 = driverdb.DataTable("ClassName,FileName", "picClass", string.Format("(ClassName LIKE '%{0}%' ) AND SiteLanguage={1}", keyWord, Website.GetLanguage()), "");
                dt4.Columns.Add("url");
                dt4.Columns["ClassName"].ColumnName = "title";
                for (int i = 0; i < dt4.Rows.Count; i++)
                {
                    DataRow dr = dt4.Rows[i];
                    dr.BeginEdit();
                    if (isURLRewriter)
                    {
                        dr["url"] = string.Format("{0}-2_{1}.{2}", dr["FileName"].ToString(), Website.GetLanguage(), Website.HTMLExtension());
                    }
                    else
                    {
                        dr["url"] = string.Format("pic.aspx?FileName={0}&Language={1}", dr["FileName"].ToString(), Website.GetLanguage());
                    }
                    dr.EndEdit();
                    dt.ImportRow(dr);
                }

                DataTable dt5 = driverdb.DataTable("FileName,picId,Title,ClassName", "picList", string.Format("(Title LIKE '%{0}%' OR picContent LIKE '%{0}%'OR PicShortContent LIKE '%{0}%') AND SiteLanguage={1}", keyWord, Website.GetLanguage()), "");
                dt5.Columns.Add("url");
                for (int i = 0; i < dt5.Rows.Count; i++)
                {
                    DataRow dr = dt5.Rows[i];
                    dr.BeginEdit();
                    if (isURLRewriter)
                    {
                        dr["url"] = string.Format("{0}-D2_{2}_{1}.{3}", dr["FileName"].ToString(), Website.GetLanguage(), dr["picId"].ToString(), Website.HTMLExtension());
                    }
                    else
                    {
                        dr["url"] = string.Format("picDetail.aspx?FileName={0}&Language={1}&Id={2}", dr["FileName"].ToString(), Website.GetLanguage(), dr["picId"].ToString());
                    }
                    dr.EndEdit();
                    dt.ImportRow(dr);
                }

                DataTable dt6 = driverdb.DataTable("ClassName,FileName", "productClass", string.Format("(ClassName LIKE '%{0}%' ) AND SiteLanguage={1}", keyWord, Website.GetLanguage()), "");
                dt6.Columns.Add("url");
                dt6.Columns["ClassName"].ColumnName = "title";
                for (int i = 0; i < dt6.Rows.Count; i++)
                {
                    DataRow dr = dt6.Rows[i];
                    dr.BeginEdit();
                    if (isURLRewriter)
                    {
                        dr["url"] = string.Format("{0}-3_{1}.{2}", dr["FileName"].ToString(), Website.GetLanguage(), Website.HTMLExtension());
                    }
                    else
                    {
                        dr["url"] = string.Format("product.aspx?FileName={0}&Language={1}", dr["FileName"].ToString(), Website.GetLanguage());
                    }
                    dr.EndEdit();
                    dt.ImportRow(dr);
                }
                DataTable dt7 = driverdb.DataTable("FileName,productId,ProductName,ClassName", "productList", string.Format("(ProductName LIKE '%{0}%' OR productContent LIKE '%{0}%'OR productShortContent LIKE '%{0}%') AND SiteLanguage={1}", keyWord, Website.GetLanguage()), "");
                dt7.Columns.Add("url");
                // Products store their display name as ProductName, so it is renamed to title to
                // match the combined table.
                dt7.Columns["ProductName"].ColumnName = "title";
                for (int i = 0; i < dt7.Rows.Count; i++)
                {
                    DataRow dr = dt7.Rows[i];
                    dr.BeginEdit();
                    if (isURLRewriter)
                    {
                        dr["url"] = string.Format("{0}-D3_{2}_{1}.{3}", dr["FileName"].ToString(), Website.GetLanguage(), dr["productId"].ToString(), Website.HTMLExtension());
                    }
                    else
                    {
                        dr["url"] = string.Format("productDetail.aspx?FileName={0}&Language={1}&Id={2}", dr["FileName"].ToString(), Website.GetLanguage(), dr["productId"].ToString());
                    }
                    dr.EndEdit();
                    dt.ImportRow(dr);
                }
                // The pager count covers every merged row, not just the rows shown on this page.
                SearchListPager.RecordCount = dt.Rows.Count;
                // Clone copies only the schema, giving an empty table with the same columns to
                // receive the current page's rows.
                DataTable pageTable = dt.Clone();
                int rc = dt.Rows.Count;
                for (int i = 0; i < rc; i++)
                {
                    // CurrentPageIndex is 1-based. With PageSize 10 and page 2, the test keeps i
                    // greater than 9 and less than 20, which is rows 10 to 19.
                    if (i > SearchListPager.PageSize * (SearchListPager.CurrentPageIndex - 1) - 1 && i < SearchListPager.PageSize * SearchListPager.CurrentPageIndex)
                    {
                        pageTable.ImportRow(dt.Rows[i]);
                    }
                }
                SearchList.DataSource = pageTable;
                SearchList.DataBind();
            }
            finally
            {
                // The connection is closed even if a query or a column rename throws.
                driverdb.Close();
            }
        }
    }

    /// <summary>
    /// Rebinds after PageChanging has stored the new index, so the slice in Bind uses the requested
    /// page.
    /// </summary>
    protected void SearchListPager_PageChanged(object src, EventArgs e)
    {


        Bind();
    }
    protected void SearchListPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        // The new index is stored before PageChanged fires, and Bind reads it when cutting out the
        // page slice.
        SearchListPager.CurrentPageIndex = e.NewPageIndex;
    }
}
