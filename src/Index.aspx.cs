/*
 * Code-behind for the home page: it sets the UI culture from the site setting, picks the master
 * page in PreInit, and titles the page from the stored WebsiteTitle value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Data;
using PelsaVio.Web;
using PelsaVio.Control;

public partial class Home : System.Web.UI.Page
{
    protected override void InitializeCulture()
    {
        UICulture = Website.GetUICulture();
    }
    private void Page_PreInit(object sender, EventArgs e)
    {
        //不使用自适应布局
        String tem = String.Format("~/Master/{0}/Index.master", Website.GetUICulture());
        // Uses the culture's own Index.master when that file exists, else the default folder's
        // copy.
        if (FSO.FileValid(Server.MapPath(tem)))
        {
            MasterPageFile = tem;
        }
        else
        {
            MasterPageFile = "~/Master/Default/Index.master";
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Website.GetHtmlValue("WebsiteTitle");
    }
}
