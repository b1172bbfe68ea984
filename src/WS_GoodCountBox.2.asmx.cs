using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using PelsaVio.Web;
using System.Web.Script.Serialization;
using PelsaVio.Web.ECommerce;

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
        string unit = "￥";
        // The currency symbol comes from the current language's MoneyUnit setting, replacing the
        // default symbol.
        unit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        int count = CartObj.GetGoodsCount();
        string Count = count.ToString();
        string Gross = unit + CartObj.GetGross();
        // Element 0 holds the goods count and element 1 the total with the currency symbol in
        // front.
        string[] result = new string[2];
        result[0] = Count;
        result[1] = Gross;
        return result;
    }
}
