/*
 * Lists the logged-in member's orders for the current site language in a paged GridView, using a
 * currency symbol read from configuration. If the member check fails, it shows a login prompt
 * instead. The culture and master page are chosen before the page is built. The list is bound on
 * the first request and rebound by the paging handler, and the GridView pages the full table that
 * Bind loads.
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

public partial class MemberOrder : System.Web.UI.Page
{
    /// <summary>
    /// Currency symbol read by the markup. It is replaced by the MoneyUnit setting only on the
    /// first request, so postbacks render this default.
    /// </summary>
    protected string _moneyUnit = "￥";

    #region PreInit
    protected override void InitializeCulture() //页面本地化语言
    {
        UICulture = Website.GetUICulture();
    }
    private void Page_PreInit(object sender, EventArgs e) //在使用 Master 页的页上动态设置 Master 页属性。
    {
        string uiCulture = Website.GetUICulture();
        string MasterPath = string.Format("~/Master/{0}", uiCulture); //Master模板的目录
        string TheMasterPageFile1 = string.Format("{0}/MemberOrder.master", MasterPath);
        // Tries the page-specific master, then the culture's Page.master, then the Default master,
        // which is set without checking that it exists.
        if (FSO.FileValid(Server.MapPath(TheMasterPageFile1))) //MemberOrder.master存在确定使用此模板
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
        if (!PelsaVio.Web.MemberLogin.Validate())
        {
            NoLoginPanel.Visible = true;
            LoginPanel.Visible = false;
        }
        else
        {
            if (!IsPostBack)
            {
                try
                {
                    _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
                }
                catch { }
                // Bind runs only on the first request; after that, paging rebinds through
                // OrderList_PageIndexChanging.
                Bind();
            }
            MaintainScrollPositionOnPostBack = true;

            this.Title = string.Format("{0} - {1}", this.GetLocalResourceObject("MemberOrderPage.Title").ToString(), Website.GetHtmlValue("WebsiteTitle"));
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
        SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", Link, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName").ToString(), GetLocalResourceObject("MemberOrderPage.Title").ToString());

        DbFactory factory = new DbFactory();
        IDb driverDb = factory.DriverDb();
        driverDb.Open();
        // Loads every order this member has in this language, newest OrderId first. The GridView
        // cuts the page out of this table itself, so the query does no paging.
        DataTable ordersTable = driverDb.DataTable("OrderNum,OrderId,TotalPrices,PurchaserState,BargainorState,AddTime", "orderTable", string.Format("SiteLanguage={0} AND MemberId={1}", Website.GetLanguage(), Session["MemberId"]), "OrderId DESC");
        OrderList.DataSource = ordersTable;
        OrderList.DataBind();
        driverDb.Close();
    }
    #endregion

    #region 分页
    protected void OrderList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new index has to be set before Bind, so that DataBind renders that page and not the
        // old one.
        OrderList.PageIndex = e.NewPageIndex;
        Bind();
    }
    #endregion
}
