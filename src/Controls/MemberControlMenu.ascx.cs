/*
 * Points the member menu's edit, order and message links at their pages with the current language
 * in the query string. The logout button ends the member's login and returns to the index page in
 * that same language.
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

public partial class Controls_MemberControlMenu : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        EditLink.NavigateUrl = "~/MemberEdit.aspx?Language=" + PelsaVio.Web.Website.GetLanguage();
        OrderLink.NavigateUrl = "~/MemberOrder.aspx?Language=" + PelsaVio.Web.Website.GetLanguage();
        MessageLink.NavigateUrl = "~/MemberMessage.aspx?Language=" + PelsaVio.Web.Website.GetLanguage();
    }

    protected void OutLinkButton_Click(object sender, EventArgs e)
    {
        PelsaVio.Web.MemberLogin.Out();
        HttpContext.Current.Response.Redirect(string.Format("~/Index.aspx?Language={0}",Website.GetLanguage()));
    }
}
