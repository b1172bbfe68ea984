/*
 * Manages member roles: it lists them in a GridView, adds roles with a title not already used,
 * deletes roles not in use, and edits each role's permission list. The permission keys
 * "D_MemberRole.aspx_a", "_b" and "_c" gate add, edit and delete. Each key disables a button, and
 * the add, delete and save handlers check it again. Editing runs in steps. RowCommand
 * "editMemberRole" stores the role id in EditId and calls EditBind, which builds MemberTreeView
 * from the menu tables and that role's RoleList. Save_Click gathers the checked form boxes and
 * tree nodes into a comma-terminated RoleList and writes it back. Each handler opens its own Db
 * and closes it.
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
public partial class manage_MemberRole : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // Only the add button is disabled here; AddRole_Click makes the same check again before
        // inserting.
        if (!ManagerLogin.ValidateRole("D_MemberRole.aspx_a"))
        {
            AddRole.Enabled = false;
        }
        // The CSS class is reset to "msg" on each request because the error paths switch it to
        // "errorMsg"; without the reset, the error style would carry over to the next success
        // message.
        Msg.CssClass = "msg"; Msg.Visible = false;
        if (!IsPostBack) Bind();
    }
    /// <summary>
    /// Reloads every role, oldest first (the empty where clause selects all rows). The grid is
    /// rebound after every paging step, edit-state change or data change.
    /// </summary>
    protected void Bind()
    {
        DbFactory DF = new DbFactory();
        IDb Db = DF.DriverDb();
        Db.Open();
        DataTable aTable = Db.DataTable("RoleId,Title,AddTime,UpTime", "memberRole", "", "AddTime ASC");
        Db.Close();
        MemberRoleList.DataSource = aTable;
        MemberRoleList.DataBind();
    }
    protected void MemberRoleList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        MemberRoleList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void MemberRoleList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An EditIndex of -1 takes the grid out of row edit mode.
        MemberRoleList.EditIndex = -1;
        Bind();

    }
    protected void MemberRoleList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

        int num = e.RowIndex;
        // The delete permission is checked here as well as in RowDataBound, so a delete request
        // without "D_MemberRole.aspx_c" only gets an error message.
        if (!ManagerLogin.ValidateRole("D_MemberRole.aspx_c"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        // The first DataKeys value of the row is its RoleId.
        string id = MemberRoleList.DataKeys[num].Values[0].ToString();
        DbFactory DF = new DbFactory();
        IDb Db = DF.DriverDb();
        Db.Open();
        // A role cannot be deleted while any memberList row still refers to it.
        int Count = Db.Scalar("count(roleId)", "memberList", string.Format("roleId={0}", id));
        if (Count > 0)
        {
            Db.Close();
            Msg.CssClass = "errorMsg";
            Msg.Text = "组删除出错：还有会员属于此组";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
        }
        else if (id == Website.GetMemberAgreementHtmlValue("GuestRoleId") || id == Website.GetMemberAgreementHtmlValue("RegMemberRoleId"))
        {
            // Every branch closes Db itself, because each branch ends the handler.
            Db.Close();
            Msg.CssClass = "errorMsg";
            Msg.Text = "组删除出错：此组被设置为“未登录会员组”或“会员注册默认组”";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
        }
        else
        {
            Db.Delete("memberRole", string.Format("RoleId={0}", id));
            Db.Close();
            Bind();
            Msg.Text = "组删除成功！";
            Msg.Visible = true;
            // The edit panel is hidden after a delete, since it may be showing the role that was
            // just removed.
            MemberRoleEditPanel.CssClass = "hide";
            MsgUpdatePanel.Update();
            MemberRoleEditUpdatePanel.Update();
        }
    }
    protected void MemberRoleList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        MemberRoleList.EditIndex = e.NewEditIndex;
        Bind();
    }
    protected void MemberRoleList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (IsValid) { }
        MemberRoleList.EditIndex = -1;
        Bind();
    }
    protected void MemberRoleList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // FindControl returns null on header and footer rows, so the DelBt check skips them;
        // EditBt is assumed to exist on every row that has DelBt.
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole("D_MemberRole.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_MemberRole.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
    }
    protected void AddRole_Click(object sender, EventArgs e)
    {
        // IsValid includes CustomValidator1, so a title that already exists is never inserted.
        if (IsValid)
        {
            if (!ManagerLogin.ValidateRole("D_MemberRole.aspx_a"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            DbFactory DF = new DbFactory();
            IDb Db = DF.DriverDb();
            Db.Open();
            string[,] strValue = new string[2, 4];
            strValue[0, 0] = "Title";
            strValue[0, 1] = AddRoleTitle.Text;
            strValue[0, 2] = "NVarChar";
            strValue[0, 3] = "32";
            strValue[1, 0] = "SiteLanguage";
            // The new role is tagged with the current site language from ManageSiteInfo.
            strValue[1, 1] = ManageSiteInfo.SiteLanguage();
            strValue[1, 2] = "int";
            strValue[1, 3] = "0";
            Db.Insert("memberRole", strValue);
            Db.Close();
            Msg.Text = "会员组添加成功！";
            Msg.Visible = true;
            // The title box is cleared after a successful insert so the next role starts empty.
            AddRoleTitle.Text = "";
            Bind();
            MsgUpdatePanel.Update();
            MemberRoleListUpdatePanel.Update();
        }

    }
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        DbFactory DF = new DbFactory();
        IDb Db = DF.DriverDb();
        Db.Open();
        // Title uniqueness is checked across all memberRole rows, whatever their language. Quotes
        // are doubled, so O'Neil becomes O''Neil inside the literal.
        int Count = Db.Scalar("count([Title])", "memberRole", string.Format("Title='{0}' ", args.Value.ToString().Replace("'", "''")));
        Db.Close();
        if (Count > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    /// <summary>
    /// Rebuilds the permission tree for the role in EditId. For each menu below Attributer 901 in
    /// the current language, ordered by Location, OrderId and MenuId, it loads that menu's classes
    /// from a table chosen by Attributer. It renames the columns to ClassName, id, ParentId and
    /// FileName, so that Function.PopulateTreeNode can handle every table the same way. It passes
    /// in the role's RoleList as well.
    /// </summary>
    protected void EditBind()
    {
        int roleIdValue;
        // If parsing fails, roleIdValue stays 0, and the role row is looked up with roleId=0.
        int.TryParse(EditId.Value, out roleIdValue);
        // The tree is cleared first, because Save_Click calls EditBind again and the nodes would
        // otherwise be added twice.
        MemberTreeView.Nodes.Clear();
      
       
        DbFactory DF;
        IDb Db;
        DF = new DbFactory();
        Db = DF.DriverDb();

        Db.Open();
        DataRow thisRow = Db.TopRow("*", "memberRole", string.Format("roleId={0}", roleIdValue), "");
        DataTable menuTable = Db.DataTable("MenuId,MenuName,Attributer", "menu", string.Format("Attributer<901 AND SiteLanguage={0} ", ManageSiteInfo.SiteLanguage()), "Location ASC, OrderId ASC,MenuId ASC");
        for (int i = 0; i < menuTable.Rows.Count; i++)
        {
            DataRow row = menuTable.Rows[i];
            // Attributer is turned into a string so the switch can match the literal cases "0" to
            // "4".
            int num = (int)row["Attributer"];
            string attributer = num.ToString();

            num = (int)row["MenuId"];
            string menuId = num.ToString();
            DataTable classTable;
            switch (attributer)
            {
                case "0":
                    classTable = Db.DataTable("Title,FileName,ParentId,SinglePageId", "SinglePage", string.Format("MenuId={0}", menuId), "OrderId ASC");
                    classTable.Columns["Title"].ColumnName = "ClassName";
                    classTable.Columns["SinglePageId"].ColumnName = "id";
                    break;
                case "1":
                    classTable = Db.DataTable("ClassName,FileName,ParentId,ArticleClassId", "articleClass", string.Format("MenuId={0}", menuId), "OrderId ASC");
                    classTable.Columns["ArticleClassId"].ColumnName = "id";
                    break;
                case "2":
                    classTable = Db.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", string.Format("MenuId={0}", menuId), "OrderId ASC");
                    classTable.Columns["PicClassId"].ColumnName = "id";
                    break;
                case "3":
                    classTable = Db.DataTable("ClassName,FileName,ParentId,ProductClassId", "productClass", string.Format("MenuId={0}", menuId), "OrderId ASC");
                    classTable.Columns["ProductClassId"].ColumnName = "id";
                    break;
                case "4":
                    // MessageConfig rows have no hierarchy, so the query returns a constant
                    // ParentId of 0, the same as the root value passed to PopulateTreeNode.
                    classTable = Db.DataTable("MenuName,FileName,MessageConfigId,0 as ParentId", "MessageConfig", string.Format("MenuId={0}", menuId), "");
                    classTable.Columns["MenuName"].ColumnName = "ClassName";
                    classTable.Columns["MessageConfigId"].ColumnName = "id";
                    break;
                default:
                    // Any other Attributer value gives no table, and that menu adds nothing to the
                    // tree.
                    classTable = null;
                    break;
            }
            if (classTable != null && classTable.Rows.Count > 0)
            {
                // A temporary root is filled, and only its first child node goes into
                // MemberTreeView.
                TreeNode treeNode = new TreeNode();
                Function.PopulateTreeNode(classTable, treeNode, "ClassName", "id", "ParentId", 0, "FileName", attributer, (string)thisRow["RoleList"]);
                MemberTreeView.Nodes.Add(treeNode.ChildNodes[0]);
            }
        }
        // Db stays open for the whole loop because each menu runs its own class query.
        Db.Close(); 

        RoleId.Text = (String)thisRow["roleId"];
        RoleTitle.Text = (String)thisRow["Title"];
        AddTime.Text = (String)thisRow["AddTime"];
        MemberTreeView.Attributes.Add("onclick", "OnTreeNodeChecked()");
    }

    protected void MemberRoleList_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        String Commandname = e.CommandName;
        String Commandarg = e.CommandArgument.ToString();
        // Only "editMemberRole" is handled, but the edit panel is refreshed for any command.
        switch (Commandname)
        {
            case "editMemberRole":
                // An empty CssClass shows the edit panel; "hide" is what the delete path sets to
                // hide it.
                MemberRoleEditPanel.CssClass = "";
                EditId.Value = Commandarg;
                EditBind();
                break;

        }
        MemberRoleEditUpdatePanel.Update();
    }
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            if (!ManagerLogin.ValidateRole("D_MemberRole.aspx_b"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            System.Text.StringBuilder splitString = new System.Text.StringBuilder();
            // If several boxes share one name, Request.Form joins their values with commas, so "a"
            // and "b" give "a,b," here.
            if (Request.Form["checkbox1"] != null)
            {
                splitString.AppendFormat("{0},", Request.Form["checkbox1"].ToString());
            }
            if (Request.Form["checkbox2"] != null)
            {
                splitString.AppendFormat("{0},", Request.Form["checkbox2"].ToString());
            }
            if (Request.Form["checkbox3"] != null)
            {
                splitString.AppendFormat("{0},", Request.Form["checkbox3"].ToString());
            }
            if (MemberTreeView.CheckedNodes.Count > 0)
            {
                foreach (TreeNode tn in MemberTreeView.CheckedNodes)
                {
                    string checkValue = tn.Value;
                    // A tree value is skipped when the text already contains it followed by "_".
                    // For example, "12_x," already holds "12_", so node "12" is not appended.
                    if (!splitString.ToString().Contains(checkValue + "_")) splitString.AppendFormat("{0},", checkValue);
                }
            }
            DbFactory DF = new DbFactory();
            IDb Db = DF.DriverDb();
            Db.Open();
            string[,] strValue = new string[2, 4];
            strValue[0, 0] = "Title";
            strValue[0, 1] = RoleTitle.Text.ToString();
            strValue[0, 2] = "NVarChar";
            strValue[0, 3] = "32";
            strValue[1, 0] = "RoleList";
            strValue[1, 1] = splitString.ToString();
            strValue[1, 2] = "NText";
            strValue[1, 3] = "0";
            int roleIdValue;
            // RoleId is the label filled by EditBind; if parsing fails, the update targets roleId
            // 0.
            int.TryParse(RoleId.Text, out roleIdValue);
            Db.Update("memberRole", strValue, string.Format("roleId ={0}", roleIdValue));
            Db.Close();
            MemberTreeView.Nodes.Clear();
            Bind();
            // The cached GuestRoleList entry is dropped so the next reader does not get the list
            // from before this save.
            if (Cache["GuestRoleList"] != null)
            {
                Cache.Remove("GuestRoleList");
            }
            Msg.Text = "会员组权限定义成功！";
            Msg.Visible = true;
            Bind();
            // EditBind is run again so the tree shows the saved RoleList; it relies on EditId
            // still holding the role id.
            EditBind();
            MsgUpdatePanel.Update();
            MemberRoleListUpdatePanel.Update();
        }
    }
    protected void MemberRoleEditUpdatePanel_Init(object sender, EventArgs e)
    {
        string strCleanCheckbox = "clearCheckboxTitle();";
        // Registers a client script call to clearCheckboxTitle whenever the edit panel
        // initialises.
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "clearCheckboxTitle", strCleanCheckbox, true);
    }
}
