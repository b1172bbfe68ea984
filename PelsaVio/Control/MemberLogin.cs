/*
 * Renders a member sign-in box that works without a postback. CreateChildControls builds either
 * the signed-in view or the name, password and button form. OnPreRender registers the client
 * script and wires the button to it with the client ids of the form's controls. On success the
 * script reloads the page so the server builds the signed-in view; failures only write a message
 * into the Message label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// The member sign-in box: name, password and a button that signs in through WS_Member.Login (the
    /// ScriptManager's proxy of WS_Member.asmx) and a link to register; when signed in, the name, a link to the
    /// member pages and a sign-out link that calls WS_Member.Out. Either call reloads the page so that it shows what
    /// the member may see. Its texts are the MemberLogin_* global resources.
    /// </summary>
    public class MemberLogin : CompositeControl
    {
        /// <summary>
        /// The login first runs the ASP.NET validators of the given group when the validation
        /// script is present, then calls WS_Member.Login. A true result reloads, false shows
        /// MemberLogin_Texts[0], and a failed call shows [1]. Reload drops any #fragment so that
        /// assigning location.href loads the page again instead of only moving to an anchor.
        /// </summary>
        private const string Script = @"
function MemberLogin_Login(name, password, message, group) {
    if (typeof (Page_ClientValidate) == 'function' && !Page_ClientValidate(group)) return;
    WS_Member.Login(document.getElementById(name).value, document.getElementById(password).value, function (signedIn) {
        if (signedIn) MemberLogin_Reload(); else document.getElementById(message).innerHTML = MemberLogin_Texts[0];
    }, function () { document.getElementById(message).innerHTML = MemberLogin_Texts[1]; });
}
function MemberLogin_Out() { WS_Member.Out(MemberLogin_Reload); }
function MemberLogin_Reload() { location.href = location.href.split('#')[0]; }
";

        /// <summary>
        /// These four stay null in the signed-in view, which the null check in OnPreRender relies
        /// on.
        /// </summary>
        private TextBox nameBox;
        private TextBox passwordBox;
        private HtmlInputButton loginButton;
        private Label message;

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        private static string Text(string key)
        {
            return (string)HttpContext.GetGlobalResourceObject("WebResourcesGlobal", key);
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            // The full global name is needed because inside this class the bare name MemberLogin
            // means this control, not the PelsaVio.Web helper.
            if (global::PelsaVio.Web.MemberLogin.Validate())
            {
                Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(Text("MemberLogin_LoginOkTitle") + global::PelsaVio.Web.MemberLogin.GetMemberName()) + " "));
                HyperLink editLink = new HyperLink();
                editLink.Text = Text("MemberLogin_MemberControlLink");
                editLink.NavigateUrl = "~/MemberEdit.aspx?Language=" + Website.GetLanguage();
                Controls.Add(editLink);
                // The sign-out link is plain HTML; returning false keeps the href "#" from being
                // followed.
                Controls.Add(new LiteralControl(" <a id=\"" + ClientID + "_OutButton\" href=\"#\" onclick=\"MemberLogin_Out(); return false;\">" + HttpUtility.HtmlEncode(Text("MemberLogin_OutLinkButton")) + "</a>"));
            }
            else
            {
                Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(Text("MemberLogin_MemberNameLabel"))));
                nameBox = new TextBox();
                nameBox.ID = "MemberName";
                Controls.Add(nameBox);
                Controls.Add(Required("MemberNameRequired", nameBox, "MemberLogin_MemberNameRequired_ErrorMessage"));
                Controls.Add(new LiteralControl(" " + HttpUtility.HtmlEncode(Text("MemberLogin_PasswordLabel"))));
                passwordBox = new TextBox();
                passwordBox.ID = "Password";
                passwordBox.TextMode = TextBoxMode.Password;
                Controls.Add(passwordBox);
                Controls.Add(Required("PasswordRequired", passwordBox, "MemberLogin_PasswordRequired_ErrorMessage"));
                Controls.Add(new LiteralControl(" "));
                loginButton = new HtmlInputButton();
                loginButton.ID = "LoginButton";
                loginButton.Value = Text("MemberLogin_LoginBt");
                Controls.Add(loginButton);
                Controls.Add(new LiteralControl(" "));
                HyperLink registerLink = new HyperLink();
                registerLink.Text = Text("MemberLogin_RegMemberLabel");
                registerLink.NavigateUrl = "~/Register.aspx?Language=" + Website.GetLanguage();
                Controls.Add(registerLink);
                ValidationSummary summary = new ValidationSummary();
                summary.HeaderText = Text("MemberLogin_LoginErrorSummary");
                // Using the control's ClientID as validation group keeps each MemberLogin on a
                // page validating only its own two fields.
                summary.ValidationGroup = ClientID;
                Controls.Add(summary);
                message = new Label();
                message.ID = "Message";
                message.CssClass = "errorMsg";
                Controls.Add(message);
            }
        }

        private RequiredFieldValidator Required(string id, TextBox box, string key)
        {
            RequiredFieldValidator required = new RequiredFieldValidator();
            required.ID = id;
            // ControlToValidate takes the box's ID, so the box must have its ID before this is
            // called.
            required.ControlToValidate = box.ID;
            required.ErrorMessage = Text(key);
            required.Text = "*";
            required.Display = ValidatorDisplay.Dynamic;
            required.ValidationGroup = ClientID;
            return required;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Makes sure the child fields exist before their ClientIDs are read below.
            EnsureChildControls();
            // The block is registered under one type and key, so several instances on a page add
            // the script and its texts only once. The texts are JavaScript-encoded before being
            // placed between quotes.
            Page.ClientScript.RegisterClientScriptBlock(typeof(MemberLogin), "MemberLogin", string.Format("var MemberLogin_Texts = ['{0}', '{1}'];",
                HttpUtility.JavaScriptStringEncode(Text("MemberLogin_Login_ErrorMessage")), HttpUtility.JavaScriptStringEncode(Text("MemberLogin_Login_AjaxErrorMessage"))) + Script, true);
            if (loginButton != null)
                loginButton.Attributes["onclick"] = string.Format("MemberLogin_Login('{0}', '{1}', '{2}', '{3}');", nameBox.ClientID, passwordBox.ClientID, message.ClientID, ClientID);
        }
    }
}
