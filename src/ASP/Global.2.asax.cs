using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using PelsaVio.Web;

namespace ASP
{
    public partial class global_asax : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            string appname = Request.ApplicationPath.ToLower();
            if (appname.Contains("manage"))
            {
                Server.Transfer("/manage/login.aspx");
            }
        }
        protected void Session_End(object sender, EventArgs e)
        {
        }
    }
}
