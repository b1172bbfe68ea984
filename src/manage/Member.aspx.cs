/*
 * Runs an admin page that lists the members of the current site language in a paged grid, filters
 * them by keyword, deletes them and edits one member at a time in a side panel. Bind is the only
 * path that reloads the grid, and paging, search, delete and save all end by calling it.
 * RowCommand loads the chosen member into the edit panel and stores its id and stored password
 * hash in hidden fields, which Save_Click reads back on a later postback. Permission roles are
 * checked when rows are drawn, to disable buttons, and again inside the delete and save handlers.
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

public partial class manage_Member : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Msg is hidden on every request, so a message shows only on the postback that set it.
        Msg.Visible = false;
        if (!IsPostBack)
        {
            // The grid is bound only on first load. Later postbacks rely on view state, and each
            // handler that changes data rebinds itself.
            Bind();
        }
    }

    protected void Bind()
    {
        //取数据
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();

        string where;
        // IsSearch becomes "1" only after Search_Click has run, so an applied filter stays on for
        // later paging, deletes and saves. Both branches start from the same site-language filter.
        // The keyword clause is added only for a non-empty box, and single quotes are doubled, so
        // O'Neil becomes O''Neil inside the quoted LIKE pattern.
        if (IsSearch.Value == "1")
        {
            where = String.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage());
            string key = MemberNameKey.Text;
            if (key != "" && key != null)
            {
                where = String.Format("{0} AND (MemberName LIKE '%{1}%' OR FullName LIKE '%{1}%' OR Email LIKE '%{1}%' OR Tel LIKE '%{1}%')", where, key.Replace("'", "''"));
            }
        }
        else
        {
            where = String.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage());
        }
        // Rows come back newest registration first.
        DataTable dt = db.DataTable("MemberId,MemberName,FullName,Email,Tel,RegTime,RegIp", "Member", where, "RegTime DESC");

        db.Close();
        MemberList.DataSource = dt;
        MemberList.DataBind();
    }

    protected void MemberList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index is set before rebinding, so the fresh data is shown at the requested
        // page.
        MemberList.PageIndex = e.NewPageIndex;
        Bind();
    }

    protected void MemberList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }

    protected void MemberList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowindex = e.RowIndex;
        // The delete role is checked again here because RowDataBound only disables the button when
        // rendering.
        if (!ManagerLogin.ValidateRole("D_Member.aspx_b"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        // DataKeys holds only the rows of the current page, and RowIndex is also page-relative, so
        // they line up. The first key value is the member id.
        string delId = MemberList.DataKeys[rowindex].Values[0].ToString();
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();
        db.Delete("member", String.Format("MemberId={0}", delId));
        db.Close();
        // The list is rebound before the panels are updated, so the partial update sends the
        // refreshed grid.
        Bind();
        Msg.Text = "会员删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
        MemberListUpdatePanel.Update();
    }

    protected void MemberList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }

    protected void MemberList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }

    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }

    protected void MemberList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Button btnEdit = (Button)e.Row.FindControl("EditBt");
        Button btnDel = (Button)e.Row.FindControl("DelBt");
        // Only data rows contain DelBt, so header, footer and pager rows skip the checks. Role _a
        // gates the edit button and role _b gates the delete button.
        if (btnDel != null)
        {
            //权限
            if (!ManagerLogin.ValidateRole("D_Member.aspx_a"))
            {
                btnEdit.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_Member.aspx_b"))
            {
                btnDel.Enabled = false;
            }
        }
    }

    protected void MemberList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string cmd = e.CommandName;
        string arg = e.CommandArgument.ToString();
        switch (cmd)
        {
            case "editMember":
                MemberEditPanel.CssClass = "";
                string id = arg;
                // The id is kept in EditId so that Save_Click knows which row to update on the
                // next postback.
                EditId.Value = id;
                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();
                // The member row and the role list for the current site language are read over one
                // open connection.
                DataRow dr = db.TopRow("*", "member", String.Format("memberId={0}", id), "");
                DataTable roleTable = db.DataTable("RoleId,[Title]", "memberRole", String.Format("SiteLanguage={0}", ManageSiteInfo.SiteLanguage()), "");
                db.Close();
                ShowMemberId.Text = (string)dr["MemberId"];
                MemberName.Text = (string)dr["MemberName"];
                // The stored hash goes into a hidden field, so a save with an empty password box
                // writes the same value back.
                TempPassword.Value = (string)dr["Password"];
                FullName.Text = (string)dr["FullName"];
                // The value is lower-cased before it is selected, so it must match a list item
                // value written in lower case.
                Sex.SelectedValue = dr["Sex"].ToString().ToLower();
                Email.Text = (string)dr["Email"];
                Tel.Text = (string)dr["Tel"];
                Fax.Text = (string)dr["Fax"];
                Address.Text = (string)dr["Address"];
                QQ.Text = (string)dr["QQ"];
                Msn.Text = (string)dr["Msn"];
                RegTime.Text = (string)dr["RegTime"];
                RegIp.Text = (string)dr["RegIp"];
            
                RoleList.DataValueField = "RoleId";
                RoleList.DataTextField = "Title";
                RoleList.DataSource = roleTable;
                RoleList.DataBind();
                // The role list is bound first, because SelectedValue must match an item that
                // already exists.
                RoleList.SelectedValue = (string)dr["RoleId"];
                break;
        }
        // The edit panel is refreshed after any row command, not only after editMember.
        MemberSaveUpdatePanel.Update();
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            if (!ManagerLogin.ValidateRole("D_Member.aspx_a"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            // A typed password replaces TempPassword with its Function.MD5 result. An empty box
            // keeps the hash loaded by RowCommand.
            string newPwd = PassWord.Text;
            if (newPwd != "" && newPwd != null)
            {
                TempPassword.Value = Function.MD5(newPwd);
            }
            //保存数据
            DbFactory df = new DbFactory();
            IDb db = df.DriverDb();
            db.Open();

            // Each row holds a column name, a value, a type name and a number passed to db.Update.
            // The number is 32 for the text columns and 0 for Sex and RoleId.
            string[,] memberItems = new string[11, 4] {
		    {"MemberName",MemberName.Text.ToString(),"NVarChar","32"},
            {"PassWord",TempPassword.Value,"NVarChar","32"},
            {"FullName",FullName.Text.ToString(),"NVarChar","32"},
            {"Sex",Sex.SelectedValue.ToString(),"Bit","0"},
			{"Email",Email.Text.ToString(),"NVarChar","32"},
            {"Tel",Tel.Text.ToString(),"NVarChar","32"},
            {"Fax",Fax.Text.ToString(),"NVarChar","32"},
            {"Address",Address.Text.ToString(),"NVarChar","32"},
            {"QQ",QQ.Text.ToString(),"NVarChar","32"},
            {"Msn",Msn.Text.ToString(),"NVarChar","32"},
            {"RoleId",RoleList.SelectedValue,"int","0"}};
            int editMemberId;
            // If EditId is empty or not numeric, TryParse leaves editMemberId at 0, and the update
            // targets MemberId = 0.
            int.TryParse(EditId.Value, out editMemberId);
            db.Update("Member", memberItems, String.Format("MemberId ={0}", editMemberId));
            db.Close();

            Msg.Text = "会员资料更新成功！";
            Msg.Visible = true;

            Bind();
            MsgUpdatePanel.Update();
            MemberListUpdatePanel.Update();
        }
    }
}
