/*
 * Shows a logged-in member's messages as a paged list in the current UI culture. If the member
 * check fails, it shows a login prompt instead. InitializeCulture and Page_PreInit pick the
 * culture and the master page before the page is built. Page_Load then sets up the pager and calls
 * Bind only on postback. Bind builds the breadcrumb, then counts and fetches the current page of
 * rows for the session's MemberId. The pager's PageChanging and PageChanged handlers store the new
 * index and then rebind. ItemDataBound hides the unused rows of each message's table.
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

public partial class MemberMessage : System.Web.UI.Page
{
    #region PreInit
    /// <summary>
    /// Runs before controls are created, so every later resource lookup on this page resolves
    /// against this culture.
    /// </summary>
    protected override void InitializeCulture() //页面本地化语言
    {
        UICulture = Website.GetUICulture();
    }
    /// <summary>
    /// Tries the page-specific master in the culture folder, then the culture's Page.master, then
    /// the Default master, which is set without checking that it exists.
    /// </summary>
    private void Page_PreInit(object sender, EventArgs e) //在使用 Master 页的页上动态设置 Master 页属性。
    {
        string uiCulture = Website.GetUICulture();
        string MasterPath = string.Format("~/Master/{0}", uiCulture); //Master模板的目录
        string TheMasterPageFile1 = string.Format("{0}/MemberMessage.master", MasterPath);
        if (FSO.FileValid(Server.MapPath(TheMasterPageFile1))) //MemberMessage.master存在确定使用此模板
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
            else //找不到模板(防止模板出错后,至少还可以浏览网站)
            {
                this.MasterPageFile = "~/Master/Default/Page.master";
            }
        }
    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        // When validation fails, only the login prompt panel is shown and nothing is bound.
        if (!PelsaVio.Web.MemberLogin.Validate())
        {
            NoLoginPanel.Visible = true;
            LoginPanel.Visible = false;
        }
        else
        {
            MaintainScrollPositionOnPostBack = true;
            // RecordCount gets a fixed starting value here, and Bind replaces it with the real
            // count whenever Bind runs.
            MessageListPager.RecordCount = 583640;
            MessageListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
            MessageListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
            MessageListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

            try
            {
                // A missing or non-numeric MessageRowNum setting is swallowed, and the pager keeps
                // its existing PageSize.
                MessageListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("MessageRowNum"));
            }
            catch { }
            // Nothing is bound on the first request; the list is filled only on postbacks, and
            // PageChanged also calls Bind.
            if (IsPostBack)
            {
                Bind();
            }

            this.Title = string.Format("{0} - {1}", this.GetLocalResourceObject("MemberMessagePage.Title").ToString(), Website.GetHtmlValue("WebsiteTitle"));
        }
    }
    #region 绑定动态数据
    protected void Bind()
    {
        string Link;
        if (Website.IsURLRewriter()) //判断是否开启URL重写
        {
            Link = string.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
        }
        else
        {
            Link = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
        }
        SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", Link, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName").ToString(), GetLocalResourceObject("MemberMessagePage.Title").ToString());

        DbFactory factory = new DbFactory();
        IDb driverDb = factory.DriverDb();
        driverDb.Open();
        // The same member filter is used by the count query and the page query;
        // Session["MemberId"] is cast to string, so it must be stored as a string or be null.
        string Criteria = string.Format("MemberId={0} ", (string)Session["MemberId"]);
        // The count is taken first, so the pager knows the number of pages before its
        // CurrentPageIndex and PageSize are passed to the page query.
        MessageListPager.RecordCount = driverDb.Scalar("count(MessageId)", "memberMessageList", Criteria);
        // Fetches only the rows of the current page, newest MessageId first, with MessageId named
        // as the key column for splitting.
        DataTable MessageTable = driverDb.DataTablePageSplit("*", "memberMessageList", Criteria, "MessageId DESC", MessageListPager.CurrentPageIndex.ToString(), MessageListPager.PageSize.ToString(), "MessageId");
        MessageListRepeater.DataSource = MessageTable;
        MessageListRepeater.DataBind();

        driverDb.Close();
    }
    #endregion

    #region 分页
    protected void MessageListPager_PageChanged(object src, EventArgs e)
    {
        Bind();
    }
    /// <summary>
    /// PageChanging runs before PageChanged, so the index is stored here and the Bind call in
    /// PageChanged reads the new page.
    /// </summary>
    protected void MessageListPager_PageChanging(Object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        MessageListPager.CurrentPageIndex = e.NewPageIndex;
    }
    #endregion

    #region MessageListRepeater_Create
    protected void MessageListRepeater_ItemCreated(object sender, RepeaterItemEventArgs e)
    {

    }
    #endregion
    #region MessageListRepeater_DataBound

    /// <summary>
    /// Each message's table has field rows at indexes 1 to 15 and an answer row at index 17; the
    /// hidden FieldNum value says how many field rows are used.
    /// </summary>
    protected void MessageListRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        Table PMTable = (Table)e.Item.FindControl("MessageTable");
        // A null value converts to 0, which hides all 15 field rows; non-numeric text throws
        // FormatException.
        int FieldNum = Convert.ToInt32(((HiddenField)PMTable.FindControl("FieldNumHiddenField")).Value);
        string Answer = ((Literal)PMTable.FindControl("Answer")).Text;
        if (Answer == null || Answer == "")
        {
            // With no answer text, the row at index 17 is hidden, so the table needs at least 18
            // rows.
            PMTable.Rows[17].Visible = false;
        }
        //超过字段隐藏
        for (int r = FieldNum; r < 15; r++)
        {
            // Hides row r + 1 for each r from FieldNum to 14. For example, FieldNum 12 hides rows
            // 13, 14 and 15, and FieldNum 15 or more hides nothing.
            PMTable.Rows[r + 1].Visible = false;
        }
    }
    #endregion
}
