using System;
using System.Data;
using System.Web;
using PelsaVio.Data;

namespace PelsaVio.Web
{
    /// <summary>
    /// The back-office sign-in: the manager's name, pen name, rights (RoleList), admin flag and start
    /// page are kept in the session.
    /// </summary>
    public static class ManagerLogin
    {
        const string LoginPage = "/manage/Login.aspx";

        public static bool Login(string name, string password)
        {
            HttpContext context = HttpContext.Current;
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataRow manager = db.TopRow("ManagerId,ManagerName,PenName,RoleId,LoginUrl,LoginTime,LoginIP,LoginCount", "manager",
                "ManagerName=@p0 AND Password=@p1", "", name, Function.MD5(password));
            if (manager == null)
            {
                db.Close();
                return false;
            }
            string roleList = "", isAdmin = "0";
            DataTable roles = db.DataTable("RoleId,IsAdmin,RoleList", "managerRole", "", "");
            foreach (DataRow role in roles.Rows)
            {
                if (!((string)manager["RoleId"]).Contains("," + role["RoleId"] + ",")) continue;
                roleList += role["RoleList"].ToString();
                if (role["IsAdmin"].ToString() == "1") isAdmin = "1";
            }
            string ip = Function.GetIP(), now = DateTime.Now.ToString();
            db.Update("manager", new string[,] {
                { "LastLoginTime", (string)manager["LoginTime"], "DateTime", "0" },
                { "LastLoginIP", (string)manager["LoginIP"], "NVarChar", "0" },
                { "LoginTime", now, "DateTime", "0" },
                { "LoginIP", ip, "NVarChar", "0" },
                { "LoginCount", (int.Parse((string)manager["LoginCount"]) + 1).ToString(), "int", "0" } },
                "ManagerId=" + (string)manager["ManagerId"]);
            db.Insert("log", new string[,] {
                { "ManagerName", (string)manager["ManagerName"], "NVarChar", "0" },
                { "Url", context.Request.RawUrl, "NVarChar", "0" },
                { "Info", "登录后台", "NVarChar", "0" },
                { "AddTime", now, "DateTime", "0" },
                { "AddIp", ip, "NVarChar", "0" } });
            db.Close();
            context.Session["ManagerName"] = manager["ManagerName"];
            context.Session["penName"] = manager["PenName"];
            context.Session["RoleList"] = roleList;
            context.Session["IsAdmin"] = isAdmin;
            if (context.Session["loginUrl"] == null)
                context.Session["loginUrl"] = (string)manager["LoginUrl"] == "" ? "Default.aspx" : manager["LoginUrl"];
            return true;
        }

        /// <summary>True when a manager is signed in; otherwise the page asked for is kept and the visitor sent to the login page.</summary>
        public static bool Validate()
        {
            HttpContext context = HttpContext.Current;
            if (context.Session["ManagerName"] != null) return true;
            context.Session["loginUrl"] = context.Request.RawUrl;
            context.Response.Redirect(LoginPage, true);
            return false;
        }

        /// <summary>Signs out and ends the request with a redirect to the login page.</summary>
        public static void Out()
        {
            HttpContext.Current.Session.Clear();
            HttpContext.Current.Response.Redirect(LoginPage, true);
        }

        /// <summary>True for an administrator, or when the right is one of the comma-separated RoleList tokens.</summary>
        public static bool ValidateRole(string right)
        {
            HttpContext context = HttpContext.Current;
            if ((string)context.Session["IsAdmin"] == "1") return true;
            string roleList = (string)context.Session["RoleList"];
            return roleList != null && ("," + roleList + ",").Contains("," + right + ",");
        }
    }
}
