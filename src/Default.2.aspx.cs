using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Data;
using System.Data;

public partial class manage_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string managerName = (string)Session["managerName"];
        if (managerName != null)
        {
            DbFactory df = new DbFactory();
            IDb dbObj = df.DriverDb();
            dbObj.Open();
            DataRow dr = dbObj.TopRow("ManagerName,PenName,AddTime,UpTime,LoginTime,LastLoginTime,LoginIP,LastLoginIP,LoginCount", "manager", string.Format("ManagerName='{0}'", managerName.Replace("'", "''")), "");
            dbObj.Close();

            ManagerName.Text = (string)dr["ManagerName"];
            PenName.Text = (string)dr["PenName"];
            LoginCount.Text = (string)dr["LoginCount"];
            AddTime.Text = (string)dr["AddTime"];
            UpTime.Text = (string)dr["UpTime"];
            LastLoginTime.Text = (string)dr["LastLoginTime"];
            LoginTime.Text = (string)dr["LoginTime"];
            LastLoginIP.Text = (string)dr["LastLoginIP"];
            LoginIP.Text = (string)dr["LoginIP"];
        }
  
        string domainName = System.Web.HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToLower();
        DomainNameLabel.Text = domainName;
        string _code = System.Web.Configuration.WebConfigurationManager.AppSettings["pelsaVioSN"];
        SNBox.Text = _code;
        //授权状态
        IsOkLabel.Text = "免费版授权(须保留星桥所有版权信息，不得商业用途！)";
        string scriptText = "var myc=confirm('感谢您选择 星桥企业网站管理系统 2009 免费版 \\n\\n免费版不得用于商业用途，您是否希望到官方网站注册商业版？\\n\\n[此提示不影响免费使用,www.cms-vendor.example]');";
        scriptText += "if(myc){window.location='http://www.cms-vendor.example/';}";
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "myConfirm", scriptText, true);
    }
}
