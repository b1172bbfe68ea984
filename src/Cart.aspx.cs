/*
 * Shopping cart page. On first load it adds the product id from the query string to the cart,
 * reads the matching rows from ProductList, binds them to the grid and shows a total. Grid edit,
 * grid delete and the clear button change the cart through CartObj and then rebind. Bind stores
 * the computed total with CartObj.SetGross, and the cart info web service reads that value back
 * later.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;


using PelsaVio.Data;
using PelsaVio.Web;

public partial class Cart : System.Web.UI.Page
{

    /// <summary>
    /// Currency sign placed before the total. Page_Load replaces it from the menu configuration,
    /// and this value stays if that lookup throws.
    /// </summary>
    protected string _moneyUnit = "￥";


    /// <summary>
    /// 页面语言动态化 通过读取资源文件 重写Page的InitializeCulture方法 实现
    /// </summary>
    /// <returns></returns>
    #region PreInit
    protected override void InitializeCulture() //页面本地化语言
    {

        // The culture is set here so that resource lookups such as "Gross.Text" in Bind use the
        // visitor's language.
        UICulture = Website.GetUICulture();//在Page_Init之前执行               
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        #region 动态语言        
        try
        {
            _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        }
        catch { }
        if (!IsPostBack)
        {
            Bind();
        }
        #endregion
    }

    /// <summary>
    /// Bind
    /// </summary>
    protected void Bind()
    {

        string goodsId = (Request.QueryString["id"] ?? "").Trim();

        // Event handlers call Bind during postbacks, while the query string still holds the
        // original id. Replacing the id with "0" keeps that product from being added again on
        // every edit, delete or clear.
        if (IsPostBack)//回发时将矿机内容清空跳转回去
        {
            goodsId = "0";
        }

        // The pattern also matches an empty string, so a request with no id still calls
        // CartObj.Add with "".
        bool isValidateId = Strings.RegexValid(goodsId, @"^[0-9]{0,10}$");

        if (isValidateId)
        {
            CartObj.Add(goodsId);
        }

        PelsaVio.Data.DbFactory factory = new PelsaVio.Data.DbFactory();
        PelsaVio.Data.IDb driverDb = factory.DriverDb();
        driverDb.Open();

        String idList = CartObj.IdList();
        DataTable cartTable = driverDb.DataTable("ProductId,ProductName,ProductNumber,Price,FileName", "ProductList", string.Format("ProductId IN({0})", idList), "AddTime DESC");
        driverDb.Close();

        GoodsList.DataSource = cartTable;
        GoodsList.DataBind();

        float gross = 0;
        for (int i = 0; i < cartTable.Rows.Count; i++)
        {
            DataRow row = cartTable.Rows[i];
            // The total is quantity times price summed over rows. For example, two of a 12.5 item
            // plus one of a 3 item give 28, shown as "28.00"; a total of 0.5 shows as ".50".
            gross += CartObj.GetGoodsNum(row["ProductId"].ToString()) * Convert.ToSingle(row["Price"]);
        }

        CartObj.SetGross(gross);


        Gross.Text = GetLocalResourceObject("Gross.Text").ToString() + _moneyUnit + gross.ToString(".00");


        // The browser navigates and "return false" stops the postback. The current language is
        // passed on to the order page.
        NextButton.Attributes.Add("OnClick", string.Format("window.location=\"Order.aspx?Language={0}\";return false;", Website.GetLanguage()));


    }
    protected void GoodsList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        string goodsId = GoodsList.DataKeys[e.RowIndex].Values[0].ToString();
        try
        {
            // A missing or non-numeric quantity throws here. The catch leaves the cart unchanged,
            // and the grid is rebound as before.
            int num = Convert.ToInt32(((TextBox)GoodsList.Rows[e.RowIndex].FindControl("GoodsNum")).Text);
            CartObj.Update(goodsId, num);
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
    protected void ClearButton_Click(object sender, EventArgs e)
    {
        CartObj.Clear();
        Bind();
    }
}
