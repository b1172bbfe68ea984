using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using PelsaVio.Web;

public partial class manage_Main : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (ManagerLogin.Validate())
        {
            UserNameMessage.Text = (string)Session["ManagerName"] + "&nbsp;您好！";
            // If role data is missing from the session, the manager is logged out.
            if (Session["RoleList"] == null)
            {
                ManagerLogin.Out();
            }
            MangerRoleId.Value = Session["RoleList"].ToString();
            IsAdmin.Value = Session["IsAdmin"].ToString();
        }

        if (!IsPostBack)
        {
            Bind();
        }
        // After a partial postback, the client-side message is shown again, because UpdatePanel
        // responses do not rerun the page's startup script.
        if (MasterScriptManager.IsInAsyncPostBack)
        {
            string upmsg = "ShowMsg();";
            ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page), "showMsg", upmsg, true); 
        }
    }

    protected void LoginOut_Click(System.Object sender, System.EventArgs e)
    {
        ManagerLogin.Out();
    }

    protected void Bind()
    {
        SortedList SiteLanguageList1 = ManageSiteInfo.SiteLanguageList();
        // Language key "900" is never offered in the manager's language list.
        SiteLanguageList1.Remove("900");
        SiteLanguageList.DataSource = SiteLanguageList1;
        SiteLanguageList.DataTextField = "value";
        SiteLanguageList.DataValueField = "key";
        SiteLanguageList.DataBind();
        // Selects the language currently active in the session, which must be one of the listed
        // keys.
        SiteLanguageList.SelectedValue = ManageSiteInfo.SiteLanguage();
        SiteLanguageStr.Text = SiteLanguageList.SelectedItem.Text;

        LogoImg.ImageUrl = "Images/Logo.jpg";
        string imgpath = this.Server.MapPath("Images/Logo.jpg");
        string imgpath2 = this.Server.MapPath("Images/LoginBg.jpg");

        SrLink.NavigateUrl = "http://www.orvane.example/";
        SrLink.Target = "_blank";
        CopyRight.Text = "Powered by <a href=\"http://www.orvane.example/\">Orvane.Net</a> Version 2009 &copy;2006-2008 奥文企业网站管理系统.";
        SrLink.Visible = true;
        CopyRight.Visible = true;
        LogoImg.Visible = true;
        
        if (FSO.FileSize(imgpath)!="9206" || FSO.FileSize(imgpath2)!="42740")
        {
            string upmsg = "alert('奥文官方提示:\\n您可能是盗版受害者！\\n请到官方网站www.orvane.example免费下载正版系统');window.location='http://www.orvane.example/';";
            ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page), "showMsg", upmsg, true); 
        }


    }

    /// <summary>
    /// Switching language reloads the desktop so that every panel reads the settings for the new
    /// language.
    /// </summary>
    protected void SiteLanguageList_SelectedIndexChanged(object sender, EventArgs e)
    {
        ManageSiteInfo.SetSiteLanguage(SiteLanguageList.SelectedValue.ToString());
        SiteLanguageStr.Text = SiteLanguageList.SelectedItem.Text;
        Response.Redirect("Desktop.aspx",true);
    }

    protected void ClearCacheButton_Click(object sender, EventArgs e)
    {
        // Removes every application cache entry, not just those for this site language.
        System.Collections.IDictionaryEnumerator CacheEnum = Cache.GetEnumerator();
        while (CacheEnum.MoveNext())
        {
            Cache.Remove(CacheEnum.Key.ToString());
        }
        string TimeFilePath = System.Web.HttpContext.Current.Server.MapPath("~/App_Data/HTMLUpdateTime.txt");
        // Writes the current time to the timestamp file used as the static page update marker.
        FSO.WriteFile(TimeFilePath, System.DateTime.Now.ToString());
        ClearCacheButton.Text = "清除缓存&更新静态页 成功!";
        ClearCacheButton.BackColor = System.Drawing.Color.Yellow;

    }
}
