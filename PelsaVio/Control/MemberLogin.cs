using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// The member sign-in box: name, password and a button that signs in (PelsaVio.Web.MemberLogin.Login) on
    /// postback; when signed in, the name, a link to the member pages and a sign-out link. Either action reloads
    /// the page so that it shows what the member may see.
    /// </summary>
    public class MemberLogin : CompositeControl
    {
        private TextBox nameBox;
        private TextBox passwordBox;
        private Label message;

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            if (global::PelsaVio.Web.MemberLogin.Validate())
            {
                Controls.Add(new LiteralControl("欢迎您，" + HttpUtility.HtmlEncode(global::PelsaVio.Web.MemberLogin.GetMemberName()) + " "));
                HyperLink editLink = new HyperLink();
                editLink.Text = "会员中心";
                editLink.NavigateUrl = "~/MemberEdit.aspx?Language=" + Website.GetLanguage();
                Controls.Add(editLink);
                Controls.Add(new LiteralControl(" "));
                LinkButton outButton = new LinkButton();
                outButton.ID = "OutButton";
                outButton.Text = "退出";
                outButton.CausesValidation = false;
                outButton.Click += new EventHandler(OutButton_Click);
                Controls.Add(outButton);
            }
            else
            {
                Controls.Add(new LiteralControl("用户名："));
                nameBox = new TextBox();
                nameBox.ID = "MemberName";
                Controls.Add(nameBox);
                Controls.Add(new LiteralControl(" 密码："));
                passwordBox = new TextBox();
                passwordBox.ID = "Password";
                passwordBox.TextMode = TextBoxMode.Password;
                Controls.Add(passwordBox);
                Controls.Add(new LiteralControl(" "));
                Button loginButton = new Button();
                loginButton.ID = "LoginButton";
                loginButton.Text = "登录";
                loginButton.CausesValidation = false;
                loginButton.Click += new EventHandler(LoginButton_Click);
                Controls.Add(loginButton);
                message = new Label();
                message.ID = "Message";
                message.CssClass = "errorMsg";
                Controls.Add(message);
            }
        }

        private void LoginButton_Click(object sender, EventArgs e)
        {
            if (global::PelsaVio.Web.MemberLogin.Login(nameBox.Text.Trim(), passwordBox.Text))
                Page.Response.Redirect(Page.Request.RawUrl);
            else
                message.Text = " 用户名或密码错误";
        }

        private void OutButton_Click(object sender, EventArgs e)
        {
            global::PelsaVio.Web.MemberLogin.Out();
            Page.Response.Redirect(Page.Request.RawUrl);
        }
    }
}
