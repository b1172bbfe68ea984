/*
 * Lets a manager edit the member registration agreement for the current site language. The
 * agreement text, guest role and registered-member role are stored together in one MemberAgreement
 * node of App_Data/RegisterAgreement.xml. Bind fills both role lists and then loads any saved
 * node, and Save_Click creates or overwrites that node.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;
using PelsaVio.Data;
using PelsaVio.Data.Xml;
using System.Data;

public partial class manage_MemberAgreement : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Hidden on every request and shown only after a successful save.
        Msg.Visible = false;
        // Without the C_MemberAgreement.aspx role, Save is disabled and the method returns before
        // Bind, so the form stays empty.
        if (!ManagerLogin.ValidateRole("C_MemberAgreement.aspx"))
        { Save.Enabled = false; return; }
        if (!IsPostBack)
        {
            Bind();
        }
    }
    protected void Bind()
    {
        string _siteLanguage = ManageSiteInfo.SiteLanguage();
        //当前语系的分组
        DbFactory df = new DbFactory();
        IDb dbObj = df.DriverDb();
        dbObj.Open();
        // One role table feeds both lists, so the guest role and the registered-member role come
        // from the same set of roles for this language.
        DataTable tb = dbObj.DataTable("RoleId,[Title]", "memberRole", string.Format("SiteLanguage={0}", _siteLanguage), "");
        dbObj.Close();
        GuestRoleIdList.DataValueField = "RoleId";
        GuestRoleIdList.DataTextField = "Title";
        GuestRoleIdList.DataSource = tb;
        GuestRoleIdList.DataBind();
        RegMemberRoleIdList.DataValueField = "RoleId";
        RegMemberRoleIdList.DataTextField = "Title";
        RegMemberRoleIdList.DataSource = tb;
        RegMemberRoleIdList.DataBind();

        string _path = Server.MapPath("~/App_Data/RegisterAgreement.xml");
        XmlProvider obj = new XmlProvider(_path);
        // Nodes are matched by their Language child, so each site language has at most the one
        // node that Save_Click maintains.
        DataRow dr = obj.ReadNode(string.Format("descendant::MemberAgreement[Language='{0}']", _siteLanguage));
        // With no saved node, the lists keep their default first selection and the content stays
        // blank.
        if (dr != null)
        {
            AgreementContent.Value = (string)dr["AgreementContent"];
            GuestRoleIdList.SelectedValue = (string)dr["GuestRoleId"];
            RegMemberRoleIdList.SelectedValue = (string)dr["RegMemberRoleId"];
        }
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        string _siteLanguage = ManageSiteInfo.SiteLanguage();
        string _path = Server.MapPath("~/App_Data/RegisterAgreement.xml");
        XmlProvider obj = new XmlProvider(_path);
        // Each row pairs a child element name with its value, and the same pairs serve for both
        // creating and changing the node.
        string[,] _selectValue ={
		   {"Language",_siteLanguage},
            {"AgreementContent",AgreementContent.Value},
            {"RegMemberRoleId",RegMemberRoleIdList.SelectedValue},
            {"GuestRoleId",GuestRoleIdList.SelectedValue}
		   };
        // A node is created under Doc only when none exists for this language, which keeps one
        // node per language.
        bool isExist = obj.ValidateNode(string.Format("descendant::MemberAgreement[Language='{0}']", _siteLanguage));
        if (!isExist)
        {
            obj.CreateNode("Doc", "MemberAgreement", _selectValue);
        }
        else
        {
            obj.ChangeNode(string.Format("descendant::MemberAgreement[Language='{0}']", _siteLanguage), _selectValue);
        }
        Msg.Text = "注册配置更新成功！";
        Msg.Visible = true;

    }
}
