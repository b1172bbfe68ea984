/*
 * Redirects by the Id query value: "55" goes to an external page and "54" to a static page on this
 * site; other values leave the page to render as is.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class error : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        //获取URL参数
        string id = Request.QueryString["Id"];
        //根据参数指向页面
        switch (id)
        { 
            // Redirect with true ends the response, so break is never reached.
            case "55":
                Response.Redirect("http://www.sitemaker.example/message.htm", true);
                break;
            case "54":
                Response.Redirect("/message1.htm", true);
                break;
        }
    }
}
