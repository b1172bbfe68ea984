/*
 * Manages administrator accounts through a grid with inline edit and delete, plus a form for
 * adding a new account. Bind loads the managers and the roles for the current site language into
 * _roleTable. RowDataBound then reuses _roleTable to fill each edit row's role checkboxes, so the
 * table must be loaded before the grid binds. Role choices are stored as one comma-wrapped string
 * of ids, such as ",3,7,", and are matched back by searching for ",id,". Each write first checks
 * one of the D_Manager.aspx_a, _b or _c roles, and passwords are saved as Function.MD5 of the
 * typed text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class manage_Manager : System.Web.UI.Page
{
    /// <summary>
    /// Holds the role rows for the current site language. Bind sets it, and
    /// ManagerList_RowDataBound reads it while rows bind. It is only filled in requests where Bind
    /// runs.
    /// </summary>
    protected DataTable _roleTable;

    protected void Page_Load(object sender, EventArgs e)
    {
        //管理员权限：添加
        if (!ManagerLogin.ValidateRole("D_Manager.aspx_a"))
        {
            // Only the add button is disabled here; Save_Click checks the role again on the
            // server.
            Save.Enabled = false;
        }

        MaintainScrollPositionOnPostBack = true;
        Msg.Visible = false;        
        if (!IsPostBack)
        {
            Bind();
        }
    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void Bind()
    {
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        //管理员
        DataTable dt = db.DataTable("ManagerId,ManagerName,Password,PenName,AddTime,UpTime,RoleId,LoginUrl", "manager", "", "AddTime DESC");
        //管理员角色
        _roleTable = db.DataTable("RoleId,[Title]", "managerRole", string.Format("SiteLanguage={0}",ManageSiteInfo.SiteLanguage()), "");
        db.Close();
        //GridView
        ManagerList.DataSource = dt;
        ManagerList.DataBind();
        //角色复选列表
        ManagerRoleCheckBoxList.DataSource = _roleTable;
        ManagerRoleCheckBoxList.DataValueField = "RoleId";
        ManagerRoleCheckBoxList.DataTextField = "Title";
        // The add form's role list is filled from the same table, so it shows the same roles as
        // the edit rows.
        ManagerRoleCheckBoxList.DataBind();
    }

    /// <summary>
    /// GridView 翻页事件
    /// </summary>
    protected void ManagerList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        //GridView
        ManagerList.PageIndex = e.NewPageIndex;
        Bind();
    }
    /// <summary>
    /// RowEditing事件
    /// </summary>
    protected void ManagerList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        //GridView
        ManagerList.EditIndex = e.NewEditIndex;
        Bind();
    }
    /// <summary>
    /// RowCancelingEdit事件
    /// </summary>
    protected void ManagerList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        //GridView
        ManagerList.EditIndex = -1;
        Bind();
    }
    /// <summary>
    /// RowUpdating事件
    /// </summary>
    protected void ManagerList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // When validation fails the update is skipped, but the code after this block still leaves
        // edit mode and rebinds.
        if (IsValid)
        {
            //管理员ID
            int rowIndex = e.RowIndex;
            if (!ManagerLogin.ValidateRole("D_Manager.aspx_b"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            string id = ManagerList.DataKeys[rowIndex].Values[0].ToString();
            //管理员登录名
            string name = ManagerList.Rows[rowIndex].Cells[1].Text.ToString();
            //管理员密码
            string password = ((TextBox)ManagerList.Rows[rowIndex].FindControl("ChangePassword")).Text.ToString();
            // The hash is always computed, but it is saved only when the password box is not
            // empty.
            string EditPass = Function.MD5(password);                
            //管理员笔名
            string penName = ((TextBox)ManagerList.Rows[rowIndex].Cells[3].Controls[0]).Text.ToString();
            //管理员登录路径
            string loginUrl = ((TextBox)ManagerList.Rows[rowIndex].Cells[5].Controls[0]).Text.ToString();
            //管理员角色
            CheckBoxList cboRoleId = (CheckBoxList)ManagerList.Rows[rowIndex].FindControl("ManagerRoleIdList");
            //GridView改变的角色

            string roleIdString = ",";
            for (int i = 0; i < cboRoleId.Items.Count; i++)
            {
                if (cboRoleId.Items[i].Selected)
                {
                    roleIdString = string.Format("{1}{0},", cboRoleId.Items[i].Value,roleIdString);
                }
            }
            string[,] fields;
            // An empty password box means the password is kept: the Password entry is left out, so
            // that column is not touched. Each inner row holds a column name, a value and two more
            // settings for db.Update.
            if (password == "")
            {
                fields = new string[4, 4] { { "PenName", penName, "NVarChar", "32" }, 
                { "UpTime", System.DateTime.Now.ToString(), "dateTime", "0" }, 
                { "RoleId", roleIdString, "NVarChar", "0" }, { "loginUrl", loginUrl, "NVarChar", "0" } };
            }
            else
            {
                fields = new string[5, 4] { { "Password",EditPass, "NVarChar", "32" },{ "PenName", penName, "NVarChar", "32" }, 
                { "UpTime", System.DateTime.Now.ToString(), "dateTime", "0" }, 
                { "RoleId", roleIdString, "NVarChar", "0" }, { "loginUrl", loginUrl, "NVarChar", "0" } };
            }

            DbFactory dbFactory=new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Only the row whose ManagerId matches the grid's data key is updated.
            db.Update("manager", fields, string.Format("ManagerId={0}", id));
            db.Close();

            //信息
            Msg.Text = string.Format("管理员 {0} 的信息修改成功!", name);
            Msg.Visible = true;
            MsgUpdatePanel.Update();

        }
        // Edit mode ends and the grid rebinds, whether the update ran, failed validation or was
        // refused for lack of the role.
        ManagerList.EditIndex = -1;
        Bind();

    }

    /// <summary>
    /// RowDeleting事件
    /// </summary>
    protected void ManagerList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        //删除管理员
        int rowIndex = e.RowIndex;
        if (!ManagerLogin.ValidateRole("D_Manager.aspx_c"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string id = ManagerList.DataKeys[rowIndex].Values[0].ToString();
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // The account is deleted by its ManagerId from the grid's data key.
        db.Delete("manager", string.Format("ManagerId={0}", id));
        db.Close();

        //重绑
        Bind();

        //信息
        Msg.Text = "管理员删除成功！";
        Msg.Visible = true;

        MsgUpdatePanel.Update();
    }

    /// <summary>
    /// GridView行控件数据绑定时触发的事件
    /// </summary>
    protected void ManagerList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");

        // DelBt is found only in data rows. EditBt is assumed to be in the same rows, so it is
        // used without its own null check.
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole("D_Manager.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_Manager.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
  
        //绑定角色复选列表并选择指定的值
        CheckBoxList RoleList = (CheckBoxList)e.Row.FindControl("ManagerRoleIdList");
        // Only rows whose template contains ManagerRoleIdList get checkboxes, and those boxes are
        // filled from _roleTable, which Bind loaded.
        if (RoleList != null)
        {
            RoleList.DataSource = _roleTable;
            RoleList.DataValueField = "RoleId";
            RoleList.DataTextField = "Title";
            RoleList.DataBind();
            // The hidden field holds the stored role string. Searching with commas on both sides
            // keeps id 1 from matching inside ",12,": ",12," contains ",12," but not ",1,".
            string roleString = ((HiddenField)e.Row.FindControl("RoleIdHiddenField")).Value;
            for (int i = 0; i < RoleList.Items.Count; i++)
            {
                string itemValue = RoleList.Items[i].Value;
                if (roleString.Contains("," + itemValue + ","))
                {
                    RoleList.Items[i].Selected = true;
                }
            }
        }
    }
    /// <summary>
    /// 添加管理员
    /// </summary>
    protected void Save_Click(object sender, EventArgs e)
    {
        // IsValid includes ManagerNameValidator, so a name that is already taken stops the insert.
        if (IsValid)
        {
            if (!ManagerLogin.ValidateRole("D_Manager.aspx_a"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            //求得角色ID
            string roleIdString = ",";
            for (int i = 0; i < ManagerRoleCheckBoxList.Items.Count; i++)
            {
                if (ManagerRoleCheckBoxList.Items[i].Selected)
                {
                    roleIdString = string.Format("{1}{0},", ManagerRoleCheckBoxList.Items[i].Value,roleIdString);
                }
            }
            //获取表数据
            string[,] fields = new string[5, 4] { { "ManagerName", ManagerName.Text.ToString(), "NVarChar", "32" }, 
            { "Password", Function.MD5(Password.Text.ToString()), "NVarChar", "32" }, 
            { "PenName", PenName.Text.ToString(), "NVarChar", "32" }, 
            { "RoleId", roleIdString, "NVarChar", "0" }, 
            { "LoginUrl", LoginUrl.Text.ToString(), "NVarChar", "0" } };
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            //插入记录
            db.Insert("manager", fields);
            db.Close();
            //信息提示
            Msg.Text = "管理员添加成功！";
            Msg.Visible = true;
            // Only the name and pen name boxes are cleared; the role checkboxes are reset when
            // Bind rebinds the list.
            ManagerName.Text = "";
            PenName.Text = "";
            //重绑
            Bind();
            //局部刷新
            MsgUpdatePanel.Update();
            // Both panels are refreshed because the message changed and the grid was rebound.
            ManagerListUpdatePanel.Update();
        }
    }

    /// <summary>
    /// Rejects a login name that already appears in the manager table. Single quotes are doubled so
    /// the value stays inside the SQL string literal.
    /// </summary>
    protected void ManagerNameValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {

        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        //查询记录
        int rowCount = db.Scalar("count('ManagerName')", "manager",
           string.Format("ManagerName='{0}'", args.Value.ToString().Replace("'", "''")));    
        db.Close();
        if (rowCount > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }

    
    }
}
