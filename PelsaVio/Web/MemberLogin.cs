using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using PelsaVio.Data;

namespace PelsaVio.Web
{
    /// <summary>
    /// Sign-in of the site's members (table member). The session holds MemberId (a string), MemberName and
    /// MemberRoleId while a member is signed in.
    /// </summary>
    public static class MemberLogin
    {
        /// <summary>Signs the member in when the name and the password (plain text, stored as Function.MD5) match.</summary>
        public static bool Login(string memberName, string password)
        {
            if (string.IsNullOrEmpty(memberName) || password == null)
                return false;
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataRow row = db.TopRow("MemberId,MemberName,Password,RoleId", "member", "MemberName=@p0", "", memberName);
            db.Close();
            if (row == null || !string.Equals((string)row["Password"], Function.MD5(password), StringComparison.OrdinalIgnoreCase))
                return false;
            HttpSessionState session = HttpContext.Current.Session;
            session["MemberId"] = (string)row["MemberId"];
            session["MemberName"] = (string)row["MemberName"];
            session["MemberRoleId"] = (string)row["RoleId"];
            return true;
        }

        /// <summary>True while a member is signed in.</summary>
        public static bool Validate()
        {
            HttpSessionState session = HttpContext.Current.Session;
            return session != null && session["MemberId"] != null;
        }

        /// <summary>Signs the member out; the caller decides where to go next.</summary>
        public static void Out()
        {
            HttpSessionState session = HttpContext.Current.Session;
            session.Remove("MemberId");
            session.Remove("MemberName");
            session.Remove("MemberRoleId");
        }

        public static string GetMemberName()
        {
            return (string)HttpContext.Current.Session["MemberName"];
        }

        /// <summary>
        /// True when access must be refused. encrypt is the menu's Encrypt ("True" = members only); then the
        /// right must be in the RoleList of the member's role, or for a visitor of the guest role
        /// (GuestRoleId of RegisterAgreement.xml, its list cached in Cache["GuestRoleList"]).
        /// </summary>
        public static bool RoleValidate(string encrypt, string right)
        {
            if (!string.Equals(encrypt, "True", StringComparison.OrdinalIgnoreCase))
                return false;
            string roleList;
            if (Validate())
            {
                roleList = RoleList((string)HttpContext.Current.Session["MemberRoleId"]);
            }
            else
            {
                roleList = HttpRuntime.Cache["GuestRoleList"] as string;
                if (roleList == null)
                {
                    roleList = RoleList(Website.GetMemberAgreementHtmlValue("GuestRoleId"));
                    HttpRuntime.Cache.Insert("GuestRoleList", roleList);
                }
            }
            return !Function.HasRight(roleList, right);
        }

        private static string RoleList(string roleId)
        {
            if (roleId == null || !Regex.IsMatch(roleId, "^[0-9]+$"))
                return "";
            IDb db = new DbFactory().DriverDb();
            db.Open();
            DataRow row = db.TopRow("RoleList", "memberRole", "RoleId=" + roleId, "");
            db.Close();
            return row == null ? "" : (string)row["RoleList"];
        }
    }
}
