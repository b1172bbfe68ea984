using System;
using System.Data;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;
using PelsaVio.Data;

public partial class Cart : System.Web.UI.Page
{
    protected string _moneyUnit = "￥";

    #region PreInit
    protected override void InitializeCulture() //页面本地化语言
    {
        UICulture = Website.GetUICulture();
    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        }
        catch { }
        if (!IsPostBack)
        {
            Bind();
        }
    }
    protected void Bind()
    {
        string cmd = Request.QueryString["id"].Trim();
        if (IsPostBack)
        {
            cmd = "0";
        }
        bool idRegex = Strings.RegexValid(cmd, "^[0-9]{0,10}$");
        if (idRegex)
        {
            CartObj.Add(cmd);
        }

        DbFactory factory = new DbFactory();
        IDb driverDb = factory.DriverDb();
        driverDb.Open();
        string idlist = CartObj.IdList();
        DataTable goodslist = driverDb.DataTable("ProductId,ProductName,ProductNumber,Price,FileName", "ProductList", string.Format("ProductId IN({0})", idlist), "AddTime DESC");
        driverDb.Close();
        GoodsList.DataSource = goodslist;
        GoodsList.DataBind();
        float _gross = 0;
        for (int i = 0; i < goodslist.Rows.Count; i++)
        {
            DataRow goodsrow = goodslist.Rows[i];
            _gross += CartObj.GetGoodsNum(goodsrow["ProductId"].ToString()) * Convert.ToSingle(goodsrow["Price"]);
        }
        CartObj.SetGross(_gross);
        Gross.Text = GetLocalResourceObject("Gross.Text").ToString() + _moneyUnit + _gross.ToString(".00");
        NextButton.Attributes.Add("OnClick", string.Format("window.location=\"Order.aspx?Language={0}\";return false;", Website.GetLanguage()));
    }
    protected void GoodsList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        string goodsId = GoodsList.DataKeys[e.RowIndex].Values[0].ToString();
        try
        {
            int goodsNum = Convert.ToInt32(((TextBox)GoodsList.Rows[e.RowIndex].FindControl("GoodsNum")).Text);
            CartObj.UpDate(goodsId, goodsNum);
        }
        catch { }
        Bind();
    }
    protected void GoodsList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }
    protected void GoodsList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        string goodsId = GoodsList.DataKeys[e.RowIndex].Values[0].ToString();

        CartObj.Del(goodsId);
        Bind();
    }
    protected void CharButton_Click(object sender, EventArgs e)
    {
        CartObj.Char();
        Bind();
    }
}
