/*
 * Runs a two-step member registration form. On the first load, Bind fills the agreement text, the
 * sex choices and the breadcrumb, and shows step panel 1. On postback the validators run:
 * CodeCustom compares the typed code with the one held in session, and MemberNameCustom checks the
 * name's format and that it is unused. RegButton_Click then inserts the member row, logs the
 * member in and switches to panel 2. Page_PreInit picks the master page through the same chain of
 * existence checks as the other front pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using PelsaVio.Data;
using PelsaVio.Web;
using Wuqi.Webdiyer;


/// <summary>
///注册
/// </summary>
public class Register : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	protected Label SideRegTitle;
	protected Label Step1;
	protected Label Step2;
	protected Literal SiteMapPath;
	protected Label RequiredLabel;
	protected Literal MemberNameLiteral;
	protected TextBox MemberName;
	protected RequiredFieldValidator MemberNameRequired;
	protected RegularExpressionValidator MemberNameRegularExpression;
	protected CustomValidator MemberNameCustom;
	protected Label Label1;
	protected Literal PasswordLiteral;
	protected TextBox Password;
	protected RequiredFieldValidator PasswordRequired;
	protected RegularExpressionValidator PasswordRegularExpression;
	protected Label Label2;
	protected Literal RepeatPasswordLiteral;
	protected TextBox RepeatPassword;
	protected CompareValidator PasswordCompare;
	protected Label Label3;
	protected Literal FullNameLiteral;
	protected TextBox FullName;
	protected RequiredFieldValidator FullNameRequired;
	protected Label Label4;
	protected Literal SexLiteral;
	protected RadioButtonList SexList;
	protected Label Label5;
	protected Literal EmailLiteral;
	protected TextBox Email;
	protected RequiredFieldValidator EmailRequired;
	protected RegularExpressionValidator EmailRegularExpression;
	protected Label Label6;
	protected Literal TelLiteral;
	protected TextBox Tel;
	protected RequiredFieldValidator TelRequired;
	protected Literal FaxLiteral;
	protected TextBox Fax;
	protected Label Label8;
	protected Literal AddressLiteral;
	protected TextBox Address;
	protected RequiredFieldValidator AddressRequired;
	protected Literal QQLiteral;
	protected TextBox QQ;
	protected Literal MsnLiteral;
	protected TextBox Msn;
	protected Label Label7;
	protected Literal CodeLiteral;
	protected TextBox Code;
	protected System.Web.UI.WebControls.Image CodeImg;
	protected CustomValidator CodeCustom;
	protected Literal AgreementLiteral;
	protected Label Agreement;
	protected Button RegButton;
	protected Button ExitButton;
	protected Panel StepPanel1;
	protected Label Message;
	protected Panel StepPanel2;

	protected override void InitializeCulture()
	{
		UICulture = Website.GetUICulture();
	}
	private void Page_PreInit(object sender, EventArgs e)
	{
		string MasterVirPath = @"~/Master/" + Website.GetUICulture();
		// Tries the culture's Register.master first, then the culture's Page.master, then the
		// default Page.master.
		string MasterPath = @"" + MasterVirPath + "/Register.master";
		if (FSO.FileValid(Server.MapPath(MasterPath)))
		{
			MasterPageFile = MasterPath;
		}
		else
		{
			MasterPath = @"" + MasterVirPath + "/Page.master";
			if (FSO.FileValid(Server.MapPath(MasterPath)))
			{
				MasterPageFile = MasterPath;
			}
			else
			{
				MasterPageFile = @"~/Master/Default/Page.master";
			}
		}
	}
	protected void Page_Load(object sender, System.EventArgs e)
	{
		// List items survive postbacks in view state, so adding them again on a postback would
		// duplicate them.
		if (!(IsPostBack))
		{
			Bind();
		}

		// This sits outside the IsPostBack check, so the title is set on postbacks too.
		this.Page.Title = string.Format("{0} - {1}", this.GetLocalResourceObject("SideRegTitle.Text").ToString(), Website.GetHtmlValue("WebsiteTitle"));
	}

	protected void Bind()
	{
		this.Agreement.Text = Website.GetMemberAgreementHtmlValue("AgreementContent");
		// The values "true" and "false" are what RegButton_Click stores in the Bit column Sex.
		ListItem ManItem = new ListItem(this.GetLocalResourceObject("SexList.Man").ToString(), "true");
		ListItem WomanItem = new ListItem(this.GetLocalResourceObject("SexList.Woman").ToString(), "false");
		SexList.Items.Add(ManItem);
		SexList.Items.Add(WomanItem);
		SexList.SelectedIndex = 0;

		string indexPath;
		if (Website.IsURLRewriter())
		{
			indexPath = "index_" + Website.GetLanguage() + "." + Website.HTMLExtension();
		}
		else
		{
			indexPath = "Index.aspx?Language=" + Website.GetLanguage();
		}

		this.SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", indexPath, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), GetLocalResourceObject("SideRegTitle.Text").ToString());
		// The "thisPanel" class marks the current step. RegButton_Click later moves it to Step2.
		Step1.CssClass = "thisPanel";
		Step2.CssClass = "";
		StepPanel1.Visible = true;
		StepPanel2.Visible = false;
	}
	protected void CodeCustom_ServerValidate(object source, ServerValidateEventArgs args)
	{
		// When the session has no "code" entry, the cast yields null and the comparison with the
		// typed text fails.
		if (args.Value == (string)Session["code"])
		{
			args.IsValid = true;
		}
		else
		{
			args.IsValid = false;
		}
		// The code is removed after every check, so each stored code can be tested only once. Any
		// later postback fails until the session key is set again.
		Session.Remove("code");
	}
	protected void RegButton_Click(object sender, System.EventArgs e)
	{
		// IsValid covers every validator on the page, including the code check and the member-name
		// check.
		if (IsValid)
		{
			DbFactory dbHelper = new DbFactory();
			IDb dbObj = dbHelper.DriverDb();
			dbObj.Open();

			try
			{
				// Each of the 14 rows holds a column name, a value, a database type name and a
				// size. Size "0" is used for types without a length.
				string[,] fieldItem = new string[14, 4];
				fieldItem[0, 0] = "MemberName";
				fieldItem[0, 1] = MemberName.Text;
				fieldItem[0, 2] = "NVarChar";
				fieldItem[0, 3] = "32";

				fieldItem[1, 0] = "Password";
				// Only the MD5 hash is stored. MemberLogin.Login below is given the plain
				// Password.Text.
				fieldItem[1, 1] = Function.MD5(Password.Text);
				fieldItem[1, 2] = "NVarChar";
				fieldItem[1, 3] = "32";

				fieldItem[2, 0] = "FullName";
				fieldItem[2, 1] = FullName.Text;
				fieldItem[2, 2] = "NVarChar";
				fieldItem[2, 3] = "32";

				fieldItem[3, 0] = "Sex";
				fieldItem[3, 1] = SexList.SelectedValue;
				fieldItem[3, 2] = "Bit";
				fieldItem[3, 3] = "0";

				fieldItem[4, 0] = "Email";
				fieldItem[4, 1] = Email.Text;
				fieldItem[4, 2] = "NVarChar";
				fieldItem[4, 3] = "50";

				fieldItem[5, 0] = "Tel";
				fieldItem[5, 1] = Tel.Text;
				fieldItem[5, 2] = "NVarChar";
				fieldItem[5, 3] = "32";

				fieldItem[6, 0] = "Fax";
				fieldItem[6, 1] = Fax.Text;
				fieldItem[6, 2] = "NVarChar";
				fieldItem[6, 3] = "32";

				fieldItem[7, 0] = "Address";
				fieldItem[7, 1] = Address.Text;
				fieldItem[7, 2] = "NVarChar";
				fieldItem[7, 3] = "100";

				fieldItem[8, 0] = "QQ";
				fieldItem[8, 1] = QQ.Text;
				fieldItem[8, 2] = "NVarChar";
				fieldItem[8, 3] = "15";

				fieldItem[9, 0] = "Msn";
				fieldItem[9, 1] = Msn.Text;
				fieldItem[9, 2] = "NVarChar";
				fieldItem[9, 3] = "50";

				fieldItem[10, 0] = "RegIp";
				fieldItem[10, 1] = Function.GetIP();
				fieldItem[10, 2] = "NVarChar";
				fieldItem[10, 3] = "32";

				fieldItem[11, 0] = "RegTime";
				// DateTime.Now.ToString() formats with the current thread culture.
				fieldItem[11, 1] = DateTime.Now.ToString();
				fieldItem[11, 2] = "dateTime";
				fieldItem[11, 3] = "0";

				fieldItem[12, 0] = "SiteLanguage";
				fieldItem[12, 1] = Website.GetLanguage();
				fieldItem[12, 2] = "int";
				fieldItem[12, 3] = "0";

				fieldItem[13, 0] = "RoleId";
				// The role for new members is read from the same agreement settings source as the
				// agreement text.
				fieldItem[13, 1] = Website.GetMemberAgreementHtmlValue("RegMemberRoleId");
				fieldItem[13, 2] = "int";
				fieldItem[13, 3] = "0";

				dbObj.Insert("member", fieldItem);
			}
			finally
			{
				// The connection closes even if Insert throws. In that case the exception
				// propagates, and the login and step switch below do not run.
				dbObj.Close();
			}
			// Login runs only after the insert has completed, so the new member row already
			// exists.
			MemberLogin.Login(MemberName.Text, Password.Text);

			Step1.CssClass = "";
			Step2.CssClass = "thisPanel";
			StepPanel1.Visible = false;
			StepPanel2.Visible = true;
		}
	}
	protected void MemberNameCustom_ServerValidate(object source, ServerValidateEventArgs args)
	{
		string inputValue = args.Value.ToString().Trim();
		// Only lowercase letters, digits and underscores pass, up to 30 characters; an empty
		// string also matches. Only input that passes reaches the query text below.
		if (Strings.RegexValid(inputValue, "^[a-z0-9_]{0,30}$"))
		{
			//判断是否存在
			DbFactory dbHelper = new DbFactory();
			IDb dbObj = dbHelper.DriverDb();
			dbObj.Open();
			int Count = dbObj.Scalar("count('MemberName')", "Member", "MemberName='" + inputValue + "'");
			dbObj.Close();
			// Any existing row with the same MemberName makes the name invalid.
			if (Count > 0)
			{
				args.IsValid = false;
			}
			else
			{
				args.IsValid = true;
			}

		}
		else
		{
			args.IsValid = false;
		}
	}
	protected void ExitButton_Click(object sender, System.EventArgs e)
	{
		// Sends the visitor back to the index page for the current language.
		Response.Redirect("~/Index.aspx?Language=" + Website.GetLanguage());
	}
}
