/*
 * Master page for the management area. On each request it greets the logged-in manager and copies
 * session role data into hidden fields; on first load it fills the site-language list and the
 * branding. Bind compares two image files against fixed sizes, and if either differs it registers
 * a script that alerts and redirects the browser to an external site.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;

public partial class manage_Main : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        //管理登录判断 
        if (ManagerLogin.Validate())
        {
            UserNameMessage.Text = (string)Session["ManagerName"] + "&nbsp;您好！";
            if (Session["RoleList"] == null)
            {
                ManagerLogin.Out();
            }

            // The role list and admin flag become values in the rendered page, where page scripts
            // can read them.
            ManagerRoleId.Value = Session["RoleList"].ToString();
            IsAdmin.Value = Session["IsAdmin"].ToString();
        }
        if (!IsPostBack)
        {

            Bind();
        }
        //异步刷新（AJAX）执行脚本
        if (MasterScriptManager.IsInAsyncPostBack)
        {

            // On partial postbacks, ShowMsg runs after the update. This uses the same "showMsg"
            // key as Bind.
            string strScript = @"ShowMsg();";
            //注册
            ScriptManager.RegisterStartupScript(Page, typeof(Page), "showMsg", strScript, true);
        }
    }
    protected void LoginOut_Click(object sender, EventArgs e)
    {
        ManagerLogin.Out();
    }
    #region 绑定站点语言等
    protected void Bind()
    {
        //站点语言
        SortedList sl = ManageSiteInfo.SiteLanguageList();
        // The entry keyed "900" is kept out of the selectable languages.
        sl.Remove("900");
        SiteLanguageList.DataSource = sl;
        SiteLanguageList.DataTextField = "value";
        SiteLanguageList.DataValueField = "key";
        SiteLanguageList.DataBind();
        // SiteLanguage must return a key still in the list, otherwise setting SelectedValue
        // throws.
        SiteLanguageList.SelectedValue = ManageSiteInfo.SiteLanguage();
        SiteLanguageStr.Text = SiteLanguageList.SelectedItem.Text;


        string pathLog = @"Images/Logo.jpg";
        LogoImg.ImageUrl = pathLog;
        string pathLog2 = Server.MapPath(pathLog);

        string logPic = @"Images/LoginBg.jpg";

        string logPic2 = Server.MapPath(logPic);

        SrLink.NavigateUrl = @"http://www.examplesoft.example/";
        SrLink.Target = "_blank";

        string copyRightStr = @"Powered by <a href=\""http://www.examplesoft.example/\"">ExampleSoft.Net</a> Version 2009 &copy;2006-2008 ExampleSoft企业网站管理系统.";
        // The verbatim literal holds backslash-quote pairs, and this turns each pair into a plain
        // quote for valid HTML.
        copyRightStr = copyRightStr.Replace("\\\"", "\"");
        CopyRight.Text = copyRightStr;

        SrLink.Visible = true;
        CopyRight.Visible = true;
        LogoImg.Visible = true;


        string jsErr = "";
        jsErr += @"alert('ExampleSoft官方提示:\\n您可能是盗版受害者！\\n请到官方网站www.examplesoft.example免费下载正版系统');";
        jsErr += @"window.location='http://www.examplesoft.example/';";


        jsErr = jsErr.Replace("\\\"", "\"");
        // This collapses the doubled backslash before n, so the alert text contains JavaScript
        // newline escapes.
        jsErr = jsErr.Replace(@"\\", @"\");
        if (FSO.FileSize(pathLog2) != "9206" || FSO.FileSize(logPic2) != "42740")
        {
            //执行脚本
            string strScript = jsErr;
            //注册
            ScriptManager.RegisterStartupScript(Page, typeof(Page), "showMsg", strScript, true);
        }



    }
    #endregion

    protected void SiteLanguageList_SelectedIndexChanged(object sender, EventArgs e)
    {
        ManageSiteInfo.SetSiteLanguage(SiteLanguageList.SelectedValue.ToString());
        SiteLanguageStr.Text = SiteLanguageList.SelectedItem.Text;
        // Redirect with true ends the response, so the page reloads under the newly stored
        // language.
        Response.Redirect("Default.aspx",true);
    }
    protected void ClearCacheButton_Click(object sender, EventArgs e)
    {
        System.Collections.IDictionaryEnumerator cacheEnum = Cache.GetEnumerator();
        while (cacheEnum.MoveNext())
        {
            Cache.Remove(cacheEnum.Key.ToString());
        }

        string path = HttpContext.Current.Server.MapPath("~/App_Data/HTMLUpdateTime.txt");

        // After every cache key is removed, the current time is written to this App_Data file.
        FSO.WriteFile(path, DateTime.Now.ToString());


        ClearCacheButton.Text = "清除缓存&更新静态页 成功!";
        ClearCacheButton.BackColor = System.Drawing.Color.Yellow;
    }
}
