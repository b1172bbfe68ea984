/*
 * Handles administrator sign-in. Page_Load clears the error text and emits a zero-size iframe that
 * passes the lower-cased server name to an external page. The captcha validator compares the typed
 * code with Session["code"], which the captcha image page sets. LoginBt_Click checks the
 * credentials once validation passes, then redirects to the URL kept in Session["loginUrl"].
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;

public partial class manage_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ShowErr.Text = "";
        string freeuserjs = string.Format("<iframe  marginwidth=\"0\" marginheight=\"0\" src=\"http://www.orvane.example/orvane/freeuser.aspx?dn={0}\" frameborder=\"0\" width=\"0\" scrolling=\"No\" height=\"0\"   > </iframe>", Request.ServerVariables["SERVER_NAME"].ToLower());
        Aeseeecch.Text = freeuserjs;
    }

    protected void LoginBt_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            if (ManagerLogin.Login(UserName.Text.ToString(), Password.Text.ToString()))
            {
                string loginUrl = Session["loginUrl"].ToString();
                Response.Redirect(loginUrl, true);
            }
            else
            {
                ShowErr.Text = "用户或密码错误！";
                // The captcha box is emptied because the validator has already cleared the code
                // from the session, so the old value cannot pass again.
                Code.Text = "";
            }
        }
    }
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (args.Value == (string)Session["code"])
        {
            // A code is good once: the next sign-in needs a new image.
            Session["code"] = null;
            args.IsValid = true;
        }
        else
        {
            Code.Text = "";
            // Clearing on a mismatch as well means a wrong guess cannot be retried against the
            // same image.
            Session["code"] = null;
            args.IsValid = false;
        }
    }
}
