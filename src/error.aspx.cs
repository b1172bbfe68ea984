using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Error : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //做最小的跳转处理, 跳转前检测出域名 
        // Sends the visitor to the configured site root; the DomainName value should not include a
        // scheme.
        string domainName = System.Web.Configuration.WebConfigurationManager.AppSettings["DomainName"];

        // A missing or empty DomainName setting sends the visitor to the fixed error address;
        // otherwise they go to that host's root.
        if (domainName == null || domainName == "")
        {
            Response.Redirect(@"http://www.examplesoft.example/error.aspx?id=55");
        }
        else
        {
            Response.Redirect(@"http://" + domainName, true);
        }
    }
}
