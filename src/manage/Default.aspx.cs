/*
 * Manager start page. When the session holds managerName, it reads that manager's row and copies
 * the name, pen name, times, IPs and login count into labels. It then shows the request's server
 * name, the pelsaVioSN app setting and a licence notice, and registers a confirm script that runs
 * at page startup.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class manage_Default : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
        //显示当前的用户信息
        string managerName = (string)Session["managerName"];
        // Without a session name the profile labels keep their markup defaults.
        if (managerName != null)
        {
            PelsaVio.Data.DbFactory dbF = new PelsaVio.Data.DbFactory();
            PelsaVio.Data.IDb db = dbF.DriverDb();
            db.Open();
            // Doubling quotes keeps the name inside the string literal of the filter.
            DataRow dr = db.TopRow("ManagerName,PenName,AddTime,UpTime,LoginTime,LastLoginTime,LoginIP,LastLoginIP,LoginCount", "manager", string.Format("ManagerName='{0}'", managerName.Replace("'", "''")), "");
            db.Close();
            // The direct string casts need each column to come back as text. A null or non-text
            // value makes the cast throw.
            ManagerName.Text = (string)dr["ManagerName"];
            PenName.Text = (string)dr["PenName"];
            LoginCount.Text = (string)dr["LoginCount"];
            AddTime.Text = (string)dr["AddTime"];
            UpTime.Text = (string)dr["UpTime"];
            LastLoginTime.Text =(string) dr["LastLoginTime"];
            LoginTime.Text = (string)dr["LoginTime"];
            LastLoginIP.Text = (string)dr["LastLoginIP"];
            LoginIP.Text = (string)dr["LoginIP"];
        } 
        string serverName = System.Web.HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToLower();
        DomainNameLabel.Text = serverName;
        string siteNS = System.Web.Configuration.WebConfigurationManager.AppSettings["pelsaVioSN"];
        SNBox.Text= siteNS;
        //授权状态
        string isOKString = "免费版授权(须保留星河所有版权信息，不得商业用途！)";
        // The two replaces turn \" into " and \\ into \.
        isOKString = isOKString.Replace("\\\"", "\"");
        isOKString = isOKString.Replace("\\\\", "\\");
        IsOkLabel.Text =isOKString ;


        string Restore4 = "" +
"var myc=confirm('感谢您选择 星河企业网站管理系统 2009 免费版 \\\\n\\\\n免费版不得用于商业用途，您是否希望到官方网站注册商业版？\\\\n\\\\n[此提示不影响免费使用,www.vendor.example]');" +
"if(myc){" +
    "window.location='http://www.vendor.example/';" +
   "}";
        Restore4 = Restore4.Replace("\\\"", "\"");
        // The same unescaping is applied to the script. For example, the source literal "\\\\n" is
        // the text \\n, which becomes \n, a newline escape inside the JavaScript string.
        Restore4 = Restore4.Replace("\\\\", "\\");
        string jsString = Restore4;
        // Passing true wraps the code in script tags. The key "myConfirm" registers it once per
        // page under that type.
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "myConfirm", jsString, true);

	}
}
