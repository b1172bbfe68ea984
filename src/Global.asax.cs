/*
 * The application hooks are empty except Session_Start. It transfers every new session to the
 * management login page when the application's virtual path contains "manage".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using PelsaVio.Web;

namespace ASP
{
    public class Global : System.Web.HttpApplication
    {
        private void Application_Start(object sender, EventArgs e)
        {
        }

        private void Application_End(object sender, EventArgs e)
        {
        }

        private void Application_Error(object sender, EventArgs e)
        {
        }

        private void Session_Start(object sender, EventArgs e)
        {
            //管理目录下新会话转到登录页
            string appPath = Request.ApplicationPath.ToLower();
            // The test uses the lowercased application root path, not the requested page, so it
            // applies to every page of such an application.
            if (appPath.Contains("manage"))
            {
                Server.Transfer("/manage/login.aspx");
            }
        }

        private void Session_End(object sender, EventArgs e)
        {
        }
    }
}
