/*
 * Script-callable service that summarizes the current session's cart. It returns the number of
 * goods, plus the total prefixed by the configured currency sign; that total is whatever the cart
 * page last stored with CartObj.SetGross.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Services;
using PelsaVio.Web;

/// <summary>
/// WS_GoodCountBox 的摘要说明
/// </summary>
[WebService(Namespace = "http://tempuri.org.sr/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
 [System.Web.Script.Services.ScriptService]
public class WS_GoodCountBox : System.Web.Services.WebService
{

    public WS_GoodCountBox()
    {
    }

    [WebMethod(EnableSession = true)]
    public string[] GetCartInfo()
    {
        string moneyUnit = "￥";
        #region 动态语言
        moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        #endregion


        int GoodsCount = CartObj.GetGoodsCount();

        string GoodsCountStr = GoodsCount.ToString();
        string Gross = moneyUnit + CartObj.GetGross();
        // The order is fixed: index 0 holds the count and index 1 the formatted total.
        string[] cartInfo = new string[2] { GoodsCountStr, Gross };
        return cartInfo;

    }
}
