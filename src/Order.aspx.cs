/*
 * Checkout page that lists the current language's delivery and payment options and the cart's
 * goods. A chosen delivery charge is folded into the cart total through a postback, and on submit
 * an order row and one goods row per cart item are written and the cart is emptied. The total
 * lives in CartObj and is adjusted, not recomputed, when the delivery changes. ViewState
 * "OldDeliveryMoney" remembers the charge last added so that a new choice replaces it.
 * DeliverySubmitHiddenField carries the posted delivery value between rounds and decides whether
 * Page_Load rebinds.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class Order : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Holds a client script call that posts back as if DeliverySubmitButton were clicked. Single
    /// quotes are escaped so markup can place it inside a single-quoted script string.
    /// </summary>
    protected string _strCMD;

    /// <summary>
    /// 设置界面语言
    /// </summary>
    protected override void InitializeCulture()
    {
        UICulture = Website.GetUICulture();
    }

    /// <summary>
    /// Currency prefix for shown amounts. It keeps "￥" when the MoneyUnit config lookup throws.
    /// </summary>
    protected string _moneyUnit = "￥";

    protected void Page_Load(object sender, EventArgs e)
    {



        ClientScriptManager clientScript = this.Page.ClientScript;

        _strCMD = clientScript.GetPostBackClientHyperlink(DeliverySubmitButton, "");

        // 特殊字符转码
        _strCMD = _strCMD.Replace("'", @"\'");

        // Keeps the page where it was when the delivery choice triggers a postback.
        MaintainScrollPositionOnPostBack = true;

        try
        {
            _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        }
        catch
        { 

        }
        // Page_Load runs before the click handler that writes this field, so the value seen here
        // comes from the previous round. Binding is skipped only when it is exactly "1".
        if (!DeliverySubmitHiddenField.Value.Equals("1"))
        {
            Bind();
        }
    }




    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void Bind()
    {

        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // Only the current language's options not marked deleted are listed, newest id first.
        // Payment options below use the same filter.
        DataTable deliveryTable = db.DataTable("DeliveryId,DeliveryName,DeliveryMoney,DeliveryContent", "Delivery", string.Format("SiteLanguage={0}  AND IsDel=0", Website.GetLanguage()), "DeliveryId DESC");

        DeliveryRepeater.DataSource = deliveryTable;

        DeliveryRepeater.DataBind();

        DataTable paymentTable = db.DataTable("PaymentId,PaymentName,PaymentContent", "Payment", string.Format("SiteLanguage={0} AND IsDel=0", Website.GetLanguage()), "PaymentId DESC");

        PaymentRepeater.DataSource = paymentTable;

        PaymentRepeater.DataBind();

        // The id list goes straight into IN(...), so it has to be numeric ids separated by commas.
        string productId = CartObj.IdList();
        DataTable listTable = db.DataTable("ProductId,ProductName,ProductNumber,Price,FileName", "ProductList", string.Format("ProductId IN({0})", productId), "AddTime DESC");

        GoodsList.DataSource = listTable;

        GoodsList.DataBind();
        // The delivery charge is shown as zero on each bind, and Gross shows the cart total as
        // CartObj returns it.
        DeliveryMoney.Text = _moneyUnit + "0.00";
        Gross.Text = _moneyUnit + CartObj.GetGross();

        if (MemberLogin.Validate())
        {
            // Consignee fields are filled from the member row only on first load, so text the
            // shopper typed survives later postbacks.
            if (!IsPostBack)
            {
                DataRow memberRow = db.TopRow("*", "member", string.Format("memberId={0}", (string)Session["memberId"]), "");
                ConsigneeName.Text = (string)memberRow["FullName"];
                ConsigneeEmail.Text = (string)memberRow["Email"];
                ConsigneeTel.Text = (string)memberRow["Tel"];
                ConsigneeAddress.Text = (string)memberRow["Address"];
            }
        }
        else
        {
            // Guests get the login prompt panel in place of the order form.
            PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
            NoLoginPanel.Visible = true;
            LoginPanel.Visible = false;
        }
        db.Close();
    }


    /// <summary>
    /// 重新计算运输费
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DeliverySubmitButton_Click(object sender, EventArgs e)
    {
        // The Delivery radio value is '|'-separated, and its first part is the DeliveryId. It is
        // also copied into the hidden field read by Page_Load.
        string deliveryRadio = Request.Form["Delivery"];

        DeliverySubmitHiddenField.Value = deliveryRadio;

        string[] stringArray = deliveryRadio.Split('|');

        IDb db = new DbFactory().DriverDb();
        db.Open();
        // This parameterised lookup returns the chosen option's price for the current language,
        // skipping deleted options.
        DataRow deliveryRow = db.TopRow("DeliveryMoney", "Delivery", "DeliveryId=@p0 AND SiteLanguage=@p1 AND IsDel=0", "", stringArray[0], Website.GetLanguage());
        db.Close();

        float _deliveryMoney = Convert.ToSingle(deliveryRow["DeliveryMoney"]);

        DeliveryMoney.Text = _moneyUnit + _deliveryMoney;


        float _oldDeliveryMoney = 0;

        _oldDeliveryMoney = Convert.ToSingle(ViewState["OldDeliveryMoney"] ?? 0);

        float _gross;

        // For example, a cart total of 100, a previous charge of 10 and a new charge of 15 give
        // 100 + 15 - 10 = 105. On the first choice ViewState has no entry and 0 is subtracted.
        _gross = Convert.ToSingle(CartObj.GetGross()) + _deliveryMoney - _oldDeliveryMoney;


        
            CartObj.SetGross(_gross);
        

        // Both the hidden field and ViewState keep the charge just added, but only ViewState is
        // read back here.
        OldDeliveryMoney.Value = _deliveryMoney.ToString();
        ViewState["OldDeliveryMoney"] = _deliveryMoney;

        // The total is shown with two decimals, e.g. 105 gives "105.00". DeliveryMoney above uses
        // default float formatting.
        Gross.Text = _moneyUnit + _gross.ToString("0.00");
    }

    /// <summary>
    /// Invalid when no Delivery radio value was posted or it is blank. The Payment validator below
    /// applies the same rule to Payment.
    /// </summary>
    protected void DeliveryRepeaterCustom_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string deliveryRadio = Request.Form["Delivery"];

        if (deliveryRadio == null || deliveryRadio.Trim() == "")
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    protected void PaymentRepeaterCustom_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string paymentRadio = Request.Form["Payment"];

        if (paymentRadio == null || paymentRadio.Trim() == "")
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    protected void SubmitButton_Click(object sender, EventArgs e)
    {
        // 服务器端验证
        if (IsValid)
        {
            // 生成订单 ID
            DateTime timestamp = DateTime.Now;
            // The order number is a 14-digit timestamp (two-digit year, 12-hour "hh" hour,
            // hundredths of a second) followed by Function.RandNum(4).
            string orderNum = timestamp.ToString("yyMMddhhmmssff") + Function.RandNum(4);
            string memberId = (string)Session["MemberId"];
            string delivery = Request.Form["Delivery"].Trim();
            string[] deliveryArray = delivery.Split('|');
            string deliveryId = deliveryArray[0];
            string paymentId = Request.Form["Payment"].Trim();


            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();

            // 写入订单
            string[,] orderFieldArray = new string[,]{
                {"OrderNum",orderNum,"NVarChar","50"},
                {"MemberId",memberId,"int","0"},
                {"ConsigneeName",ConsigneeName.Text,"NVarChar","50"},
                {"ConsigneeEmail",ConsigneeEmail.Text,"NVarChar","50"},
                {"ConsigneeTel",ConsigneeTel.Text,"NVarChar","50"},
                {"ConsigneeAddress",ConsigneeAddress.Text,"NVarChar","50"},
                {"ConsigneePost",ConsigneePost.Text,"NVarChar","50"},
                {"ConsigneeRemark",ConsigneeRemark.Text,"NText","0"},
                {"TotalPrices",CartObj.GetGross(),"NVarChar","50"},
                {"DeliveryId",deliveryId,"int","0"},
                {"PaymentId",paymentId,"int","0"},
                {"AddTime",System.DateTime.Now.ToString(),"DateTime","0"},
                {"AddIP",Function.GetIP(),"NVarChar","0"},
                {"SiteLanguage",Website.GetLanguage(),"int","0"}
            };

            // Each field row gives name, value, type name and size for db.Insert. TotalPrices
            // includes any delivery charge added by DeliverySubmitButton_Click.
            db.Insert("orderTable", orderFieldArray);


            // 写入商品列表
            System.Collections.Hashtable _goodsList = (System.Collections.Hashtable)Session["GoodsList" + Website.GetLanguage()];

            // Each cart entry maps product id to quantity and becomes one goods row linked to the
            // order by orderNum.
            foreach (System.Collections.DictionaryEntry _de in _goodsList)
            {
                string[,] goodsFieldArray = new string[,]{
                    {"OrderNum",orderNum,"NVarChar","50"},
                    {"ProductId",_de.Key.ToString(),"int","0"},
                    {"Num",_de.Value.ToString(),"int","0"}
                };
                db.Insert("goods", goodsFieldArray);
            }


            // 清空购物车
            CartObj.Clear();
            // Both the items and the stored total are cleared, so an added delivery charge does
            // not carry into the next cart.
            CartObj.GrossClear();

            db.Close();

            // 下订单成功提示
            OrderSendPanel.Visible = true;
            // After an order is written, the success panel replaces both form panels.
            NoLoginPanel.Visible = false;
            LoginPanel.Visible = false;
        }
    }
}
