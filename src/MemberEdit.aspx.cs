/*
 * Lets a logged-in member view and change their own profile. Page_Load sends anyone who fails
 * MemberLogin.Validate back to the home page. On the first request, Bind fills the sex list,
 * breadcrumb and form fields from the member row keyed by the session member id. The stored
 * password value rides along in the TempPassword hidden field, so SaveButton_Click writes it back
 * unchanged when the password box is left blank. Master pages resolve from the culture folder down
 * to a default, and a custom validator counts rows with a given member name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;
using PelsaVio.Data;
public partial class MemberEdit : System.Web.UI.Page
{
    /// <summary>
    /// Fields bound to the page's markup controls by ID.
    /// </summary>
    protected Controls_MemberControlMenu MemberControlMenu1;
    protected Literal SiteMapPath;
    protected Label Message;
    protected Label RequiredLabel;
    protected Literal MemberNameLiteral;
    protected Literal MemberName;
    protected Label Label1;
    protected Literal PasswordLiteral;
    protected TextBox Password;
    protected RegularExpressionValidator PasswordRegularExpression;
    protected Label PasswordExplainLabel;
    protected HiddenField TempPassword;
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
    protected Button SaveButton;

    protected override void InitializeCulture()
    {
        UICulture = Website.GetUICulture();
    }
    private void Page_PreInit(object sender, EventArgs e)
    {
        //会员页不使用自适应模板
        String path = String.Format("~/Master/{0}", Website.GetUICulture());
        String tem = String.Format("{0}/MemberEdit.master", path);
        // Tries the culture's MemberEdit.master, then its Page.master, then the default
        // Page.master.
        if (FSO.FileValid(Server.MapPath(tem)))
        {
            MasterPageFile = tem;
        }
        else
        {
            tem = String.Format("{0}/Page.master", path);
            if (FSO.FileValid(Server.MapPath(tem)))
            {
                MasterPageFile = tem;
            }
            else
            {
                MasterPageFile = "~/Master/Default/Page.master";
            }
        }

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // A visitor who fails validation is logged out and redirected to the home page, using the
        // rewritten index URL when rewriting is on. Response.Redirect ends the response here, so
        // Bind never runs for such a visitor.
        if (!MemberLogin.Validate())
        {
            MemberLogin.Out();
            string link;
            if (Website.IsURLRewriter())
            {
                link = String.Format("~/index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
            }
            else
            {
                link = String.Format("~/Index.aspx?Language={0}", Website.GetLanguage());
            }
            HttpContext.Current.Response.Redirect(link);
        }
        // Binding only on the first request keeps the user's edits on postback; rebinding would
        // reload stored values over them and add the two sex items again.
        if (!IsPostBack)
        {
            Bind();
        }
        MaintainScrollPositionOnPostBack = true;
        // Message starts hidden on every request and is shown only after a successful save.
        Message.Visible = false;
        Page.Title = String.Format("{0} - {1}", GetLocalResourceObject("MemberEditPage.Title").ToString(), Website.GetHtmlValue("WebsiteTitle"));
    }


    /// <summary>
    /// Builds the sex choices with values "true" and "false", sets the breadcrumb to the home link
    /// plus this page's title, and copies the member row into the controls.
    /// </summary>
    protected void Bind()
    {
        //性别列表
        ListItem ListManItem = new ListItem(GetLocalResourceObject("SexList.Man").ToString(), "true");
        ListItem ListWomanItem = new ListItem(GetLocalResourceObject("SexList.Woman").ToString(), "false");
        SexList.Items.Add(ListManItem);
        SexList.Items.Add(ListWomanItem);
        //导向首页
        string link;
        if (Website.IsURLRewriter())
        {
            link = String.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
        }
        else
        {
            link = String.Format("Index.aspx?Language={0}", Website.GetLanguage());
        }
        //导航
        SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", link, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName").ToString(), GetLocalResourceObject("MemberEditPage.Title").ToString());

        DbFactory db = new DbFactory();
        IDb idb = db.DriverDb();
        idb.Open();
        // Reads the one member row matching the session member id; every column is then cast to
        // string, so each must come back as text.
        DataRow dataRow = idb.TopRow("*", "member", String.Format("memberId={0}", (string)Session["memberId"]), "");
        idb.Close();
        MemberName.Text = (string)dataRow["MemberName"];
        TempPassword.Value = (string)dataRow["Password"];
        FullName.Text = (string)dataRow["FullName"];
        // Lowercasing matches the list values, e.g. a stored "True" becomes "true" and selects the
        // man item.
        SexList.SelectedValue = dataRow["Sex"].ToString().ToLower();
        Email.Text = (string)dataRow["Email"];
        Tel.Text = (string)dataRow["Tel"];
        Fax.Text = (string)dataRow["Fax"];
        Address.Text = (string)dataRow["Address"];
        QQ.Text = (string)dataRow["QQ"];
        Msn.Text = (string)dataRow["Msn"];
    }



    protected void SaveButton_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            String newPassWord = Password.Text;
            // A blank box keeps the stored value already in TempPassword; otherwise the new entry
            // is replaced by what Function.MD5 returns for it, so the update always writes a
            // password value.
            if (!(newPassWord == "" || newPassWord == null))
            {
                TempPassword.Value = Function.MD5(newPassWord);
            }
            DbFactory db = new DbFactory();
            IDb idb = db.DriverDb();
            idb.Open();
            // Each row gives column name, value, type name and size; MemberName is not in the
            // list, so it cannot change here.
            String[,] edit = new String[9, 4] { 
                    {"Password", TempPassword.Value,"NVarChar","32"},
                    {"FullName", FullName.Text ,"NVarChar","32"},
                    {"Sex", SexList.SelectedValue ,"Bit","0"},
                    {"Email", Email.Text  ,"NVarChar","50"},
                    {"Tel", Tel.Text  ,"NVarChar","32"},
                    {"Fax", Fax.Text  ,"NVarChar","32"},
                    {"Address", Address.Text  ,"NVarChar","100"},
                    {"QQ", QQ.Text  ,"NVarChar","15"},
                    {"Msn", Msn.Text  ,"NVarChar","50"}
                };
            // Only the row whose MemberId equals the session id is updated.
            idb.Update("Member", edit, String.Format("MemberId ={0}", (string)Session["MemberId"]));
            idb.Close();
            Message.Visible = true;
        }
    }


    /// <summary>
    /// Fails validation when any member already has the entered name; single quotes are doubled
    /// before the name goes into the filter, so O'Neil becomes O''Neil.
    /// </summary>
    protected void MemberNameCustom_ServerValidate(object source, ServerValidateEventArgs args)
    {
        DbFactory db = new DbFactory();
        IDb idb = db.DriverDb();
        idb.Open();
        int isExists = idb.Scalar("count('MemberName')", "Member", String.Format("MemberName='{0}'", args.Value.ToString().Replace("'", "''")));
        idb.Close();
        if (isExists > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    /// <summary>
    /// Always returns to the non-rewritten Index.aspx URL for the current language.
    /// </summary>
    protected void ExitButton_Click(object sender, EventArgs e)
    {
        Response.Redirect(String.Format("~/Index.aspx?Language={0}",Website.GetLanguage()));
    }
}
