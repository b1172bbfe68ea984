/*
 * Shows one of the logged-in member's orders, with consignee, delivery, payment and goods, and
 * lets the member advance the order's PurchaserState or delete it. UI culture and master page are
 * chosen from the site culture before the page builds. Bind loads the order only if it belongs to
 * the member in the session, then picks which action buttons to show from the two state columns.
 * Each state button updates the database and calls Bind again, while deletion redirects to the
 * order list. The hidden OrderId field and the OrderNum label carry the order across postbacks.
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

public partial class MemberOrderDetail : System.Web.UI.Page
{
    /// <summary>
    /// Currency prefix; replaced from the MoneyUnit setting on the first request when it can be
    /// read.
    /// </summary>
    protected string _moneyUnit = "￥";

    protected override void InitializeCulture()
    {
        // Set here because the local and global resource lookups later in the page use this
        // culture.
        this.UICulture = Website.GetUICulture();
    }
    /// <summary>
    /// For example, culture "en-US" tries ~/Master/en-US/MemberOrderDetail.master first, then
    /// ~/Master/en-US/Page.master, and only then the default Page.master.
    /// </summary>
    private void Page_PreInit(object sender, EventArgs e)
    {
       
        string masterPath = string.Format("~/Master/{0}", Website.GetUICulture());
        string masterPageFile = string.Format("{0}/MemberOrderDetail.master", masterPath);
        //1.Master下当前语言的MemberOrderDetail.master
        if (FSO.FileValid(Server.MapPath(masterPageFile)))
        {
            this.MasterPageFile = masterPageFile;
            return;
        }
        //2.Master下当前语言的Page.master
        masterPageFile = string.Format("{0}/Page.master",masterPath);
        if (FSO.FileValid(Server.MapPath(masterPageFile)))
        {
            this.MasterPageFile = masterPageFile;
            return;
        }
        // 3.Master下的Default/Page.master
        this.MasterPageFile = "~/Master/Default/Page.master";
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        //未登录
        if (MemberLogin.Validate() == false)
        {
            // When not logged in, only the no-login panel shows, and the rest of the load,
            // including the title, is skipped.
            NoLoginPanel.Visible = true;
            this.LoginPanel.Visible = false;
            return;
        }

        // Binds only on the first request; postback handlers call Bind themselves after changing
        // the order.
        if (!IsPostBack)
        {
            try
            {
                _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
            }
            catch
            { }
            this.Bind();
        }

        this.MaintainScrollPositionOnPostBack = true;//是否回发保留滚动条位置
        // Hidden on every load; button handlers run after Page_Load and turn it back on when they
        // have something to report.
        this.Message.Visible = false;//提示

        //title
        this.Page.Title = string.Format("{0} - {1}", this.GetLocalResourceObject("MemberOrderDetailPage.Title").ToString(), Website.GetHtmlValue("WebsiteTitle"));
    }

    protected void Bind()
    {
        //标识路径
        string topPageLink;
        // With URL rewriting the home link is a static name such as index_2.html when
        // HTMLExtension returns "html"; otherwise it uses the Index.aspx query form.
        if (Website.IsURLRewriter())
        {
            topPageLink = string.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
        }
        else
        {
            topPageLink = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
        }
        // Placeholder {4} is the language for the order list link; {1} to {3} are the localized
        // names of home, the order list and this page.
        SiteMapPath.Text = string.Format(
            "<a href=\"{0}\" >{1}</a>&gt;<a href=\"MemberOrder.aspx?Language={4}\" >{2}</a>&gt;{3}",
             topPageLink, this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName").ToString(),
            this.GetLocalResourceObject("MemberOrderPage.Title").ToString(),
            this.GetLocalResourceObject("MemberOrderDetailPage.Title").ToString(), Website.GetLanguage());


        string id = Request.QueryString["id"].Trim();
        // Accepts up to 30 digits or underscores; any other id skips all loading and leaves the
        // fields empty.
        bool result = Strings.RegexValid(id, "^[0-9_]{0,30}$");
        if (result)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();

            // The member id from the session goes in as parameter @p0, so only an order owned by
            // the logged-in member matches.
            DataRow dataRow = db.TopRow("*", "orderList", string.Format("SiteLanguage={0} AND OrderId={1} AND MemberId=@p0", Website.GetLanguage(), id), "OrderId DESC", Session["MemberId"]);
            // The hidden field keeps the id for the button handlers on postback.
            OrderId.Value = (string)dataRow["OrderId"];
            ConsigneeName.Text = Server.HtmlEncode((string)dataRow["ConsigneeName"]);
            ConsigneeEmail.Text = Server.HtmlEncode((string)dataRow["ConsigneeEmail"]);
            ConsigneeTel.Text = Server.HtmlEncode((string)dataRow["ConsigneeTel"]);
            ConsigneeAddress.Text = Server.HtmlEncode((string)dataRow["ConsigneeAddress"]);
            // Leading and trailing CR/LF are removed and the text is HTML-encoded. Only then are
            // inner line breaks turned into <br />, so the tags are not encoded: "a\r\nb\r\n"
            // becomes "a<br />b".
            ConsigneeRemark.Text = Server.HtmlEncode(((string)dataRow["ConsigneeRemark"]).Trim(new char[] { Convert.ToChar(10), Convert.ToChar(13) })).Replace("\r\n", "<br />");
            ConsigneePost.Text = Server.HtmlEncode((string)dataRow["ConsigneePost"]);
            OrderNum.Text = (string)dataRow["OrderNum"];
            // Both states pick resource strings by suffix: BargainorState "2" with PurchaserState
            // "1" shows the BargainorState2 text followed by the PurchaserState1 text in brackets.
            State.Text = GetGlobalResourceObject("WebResourcesGlobal", "BargainorState" + (string)dataRow["BargainorState"]).ToString()+"["+GetGlobalResourceObject("WebResourcesGlobal", "PurchaserState" + (string)dataRow["PurchaserState"]).ToString()+"]";
            // Re-formatted from its stored string with a two-digit year and a 12-hour clock.
            this.AddTime.Text = Convert.ToDateTime((string)dataRow["AddTime"]).ToString("yy/MM/dd hh:mm:ss");
            TotalPrices.Text = this._moneyUnit + (string)dataRow["TotalPrices"];
            DeliveryName.Text = (string)dataRow["DeliveryName"];
            // Shown with two decimals after the prefix, so "5" becomes "￥5.00" with the default
            // unit.
            DeliveryMoney.Text = this._moneyUnit + Convert.ToSingle((string)dataRow["DeliveryMoney"]).ToString("0.00");
            DeliveryContent.Text = (string)dataRow["DeliveryContent"];
            PaymentName.Text = (string)dataRow["PaymentName"];
            PaymentContent.Text = (string)dataRow["PaymentContent"];

            //操作

            string PurchaserState = (string)dataRow["PurchaserState"];
            string BargainorState = (string)dataRow["BargainorState"];
            // In state "0", ControlButton1 (which sets state 1) is enabled and ControlButton0
            // (delete) is shown.
            if (PurchaserState == "0")
            {
                ControlButton1.Enabled = true;
                ControlButton2.Visible = false;
                ControlButton0.Visible = true;
            }
            else if (PurchaserState == "1")
            {
                ControlButton1.Visible = false;
                ControlButton2.Visible = false;
                ControlButton0.Visible = false;
                // In state "1" all buttons are hidden, except ControlButton2 (which sets state 2)
                // once BargainorState is "2".
                if (BargainorState == "2")
                {
                    ControlButton2.Visible = true;
                }
            }
            else if (PurchaserState == "2")
            {
                // State "2" offers no further actions.
                ControlButton1.Visible = false;
                ControlButton2.Visible = false;
                ControlButton0.Visible = false;
            }
            else
            {
                // Any other value offers ControlButton1 and deletion.
                ControlButton1.Visible = true;
                ControlButton2.Visible = false;
                ControlButton0.Visible = true;
            }

            //订单的商品
            DataTable dt = db.DataTable("*", "goodsList", string.Format("SiteLanguage={0} AND OrderNum='{1}'", Website.GetLanguage(),this.OrderNum.Text), "GoodsId DESC");
            // Goods come from goodsList, matched by the order number just written into the label.
            GoodsList.DataSource = dt;
            GoodsList.DataBind();

            db.Close();
        }
    }

    protected void ControlButton1_Click(object sender, EventArgs e)
    {
        // Reads the id that Bind stored. This check allows digits only, so an id containing an
        // underscore does nothing here.
        string id = OrderId.Value.Trim();
        bool result = Strings.RegexValid(id, "^[0-9]{0,30}$");
        if (result)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();

            string[,] contentArr ={
                                  {"PurchaserState", "1","int", "32"}
                              };
            // MemberId in the condition limits the update to the member's own order.
            db.Update("orderTable", contentArr, string.Format("OrderId ={0} AND MemberId={1}", id, Session["MemberId"]));

            db.Close();

            this.Message.Visible = true;
            Message.Text = this.GetLocalResourceObject("Message.Text2").ToString();
            // Re-binding refreshes the state text and buttons to match the new PurchaserState.
            this.Bind();
        }
    }
    protected void ControlButton2_Click(object sender, EventArgs e)
    {
        string id = OrderId.Value.Trim();
        bool result = Strings.RegexValid(id, "^[0-9]{0,30}$");
        if (result)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();

            string[,] contentArr ={
                                  {"PurchaserState", "2","int", "32"}
                              };
            // Works as ControlButton1 does, but moves PurchaserState to 2.
            db.Update("orderTable", contentArr, string.Format("OrderId ={0} AND MemberId={1}", id, Session["MemberId"]));

            db.Close();

            this.Message.Visible = true;
            Message.Text = this.GetLocalResourceObject("Message.Text1").ToString();
            this.Bind();
        }
    }
    protected void ControlButton0_Click(object sender, EventArgs e)
    {
        string id = OrderId.Value.Trim();
        string num = OrderNum.Text.Trim();
        // Id and order number are checked as one string, so both must be digits and their combined
        // length at most 30.
        bool result = Strings.RegexValid(id+num, "^[0-9]{0,30}$");
        if (result)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();

            db.Delete("orderTable", string.Format("OrderId ={0} AND MemberId={1}", id, Session["MemberId"]));
            // Runs after the order row is deleted; the NOT IN check removes the goods only when no
            // remaining order still uses that number.
            db.Delete("goods", string.Format("OrderNum='{0}' AND OrderNum NOT IN (SELECT OrderNum FROM orderTable)", num));

            db.Close();

            Message.Visible = true;
            Message.Text = this.GetLocalResourceObject("Message.Text0").ToString();
            // Returns to the order list, since this order no longer exists.
            Response.Redirect(string.Format("MemberOrder.aspx?Language={0}", Website.GetLanguage()));
        }
    }
}
