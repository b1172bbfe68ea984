using System;
using System.Web;
using System.Web.UI;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// The cart box: the goods count and total of the visitor's cart, read from WS_GoodCountBox.GetCartInfo through
    /// the ScriptManager's proxy once the page has loaded, and a button that opens Cart.aspx.
    /// </summary>
    public class GoodCountBox : System.Web.UI.Control
    {
        private static string Text(string key)
        {
            return HttpUtility.HtmlEncode((string)HttpContext.GetGlobalResourceObject("WebResourcesGlobal", key));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterStartupScript(typeof(GoodCountBox), ClientID, string.Format(
                "Sys.Application.add_load(function () {{ WS_GoodCountBox.GetCartInfo(function (info) {{ document.getElementById('{0}_Count').innerHTML = info[0]; document.getElementById('{0}_Gross').innerHTML = info[1]; }}); }});",
                ClientID), true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"{0}\" class=\"goodCountBox\">{1}<span id=\"{0}_Count\"></span>{2} {3}<span id=\"{0}_Gross\"></span> <input type=\"button\" value=\"{4}\" onclick=\"location.href='{5}'\" /></div>",
                ClientID, Text("GoodCountBox_GoodsCountLabel"), Text("GoodCountBox_GoodsCountUnit"), Text("GoodCountBox_GrossLabel"), Text("GoodCountBox_ShowCartBt"),
                HttpUtility.HtmlAttributeEncode(ResolveUrl("~/Cart.aspx?id=0&Language=" + Website.GetLanguage())));
        }
    }
}
