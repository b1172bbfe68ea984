/*
 * Lists the resumes for the current menu, with keyword search, delete, and editing of the remark.
 * Bind filters by ManageSiteInfo.GetMenuId, and adds a keyword filter once Search_Click has set
 * IsSearch. RowCommand "editResume" loads one resume into the edit panel and stores its id in
 * EditId, and Edit_Click uses that id to write back only Remark. Per-row delete and edit buttons
 * are disabled through permission keys built as "5_{MenuId}_f" and "5_{MenuId}_e".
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
public partial class manage_ResumeList : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {

        // The message is hidden on every request and shown only by delete or edit.
        Msg.Visible = false; 
        if (!IsPostBack) Bind();
    }

    protected void Bind()
    {
        string MenuId = ManageSiteInfo.GetMenuId();
        string menuNameText = ManageSiteInfo.GetMenuName();
        MenuName.Text = menuNameText;
        EditMenuName.Text = menuNameText;
        DbFactory DF = new DbFactory();
        IDb Db = DF.DriverDb();
        Db.Open();
        string strWhere;
        // The hidden IsSearch field keeps search mode across postbacks, so paging after a search
        // keeps the filter; nothing here sets it back.
        if (IsSearch.Value == "1")
        {
            strWhere = string.Format("MenuId={0} ", MenuId);
            string Key = ResumeTitleKey.Text;
            if (!(Key == "" || Key == null))
            {
                // The same key is matched against three columns, with quotes doubled. For example,
                // key C# gives LIKE '%C#%' on JobTitle, ResumeContent and Remark.
                strWhere = string.Format("{0} AND (JobTitle LIKE '%{1}%' OR ResumeContent LIKE '%{1}%' OR Remark LIKE '%{1}%') ", strWhere, Key.Replace("'", "''"));
            }
        }
        else strWhere = string.Format("MenuId={0}", MenuId);

        // Newest resumes come first.
        DataTable aTable = Db.DataTable("ResumeID,JobTitle,FullName,AddTime", "Resume", strWhere, "AddTime DESC");
      
        Db.Close();
        ResumeList.DataSource = aTable;
        ResumeList.DataBind();
    }
    
    protected void ResumeList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        ResumeList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void ResumeList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {

    }
    protected void ResumeList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int num = e.RowIndex;
        // The first DataKeys value is the ResumeId; the grid is rebound after the delete so the
        // removed row disappears.
        string id = ResumeList.DataKeys[num].Values[0].ToString();
        DbFactory DF = new DbFactory();
        IDb Db = DF.DriverDb();
        Db.Open();
        Db.Delete("Resume", string.Format("ResumeId={0}", id));
        Db.Close();
        Bind();
        Msg.Text = "简历删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
    }
    protected void ResumeList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    protected void ResumeList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }
    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }

    protected void ResumeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // DataItemIndex counts across all pages. For example, item 23 on page 2 with size 10 gives
        // 3. Header rows have -1, so they give a negative value and return early.
        int dataIndex = e.Row.DataItemIndex - ResumeList.PageIndex * ResumeList.PageSize;
        if (dataIndex < 0) return;
        string MenuId = ManageSiteInfo.GetMenuId();
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        // EditBt is assumed to exist on every row that has DelBt.
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole(string.Format("5_{0}_f", MenuId)))
            {
                DelBt.Enabled = false;
            }

            if (!ManagerLogin.ValidateRole(string.Format("5_{0}_e", MenuId)))
            {
                EditBt.Enabled = false;
            }
        }
    }
    protected void ResumeList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        String Commandname = e.CommandName;
        String Commandarg = e.CommandArgument.ToString();        
        switch (Commandname)
        {
            case "editResume":
                string MenuId = ManageSiteInfo.GetMenuId();           
                ResumeEditPanel.CssClass = "";
                EditId.Value = Commandarg;
                int editId;
                // If parsing fails, editId is 0, and the row is looked up with ResumeId=0.
                int.TryParse(Commandarg, out editId);
                DbFactory DF = new DbFactory();
                IDb Db = DF.DriverDb();
                Db.Open();
                DataRow thisRow = Db.TopRow("*", "Resume", string.Format("ResumeId={0}", editId), "");
                Db.Close();
                ShowResumeId.Text = (String)thisRow["ResumeId"];
                JobTitle.Text = (String)thisRow["JobTitle"];
                FullName.Text = (String)thisRow["FullName"];
                ResumeContent.Value = (String)thisRow["ResumeContent"];
                AddTime.Text = (String)thisRow["AddTime"];
                Remark.Text = (String)thisRow["Remark"];
                break;
        }
        // The edit panel is refreshed for every command, not only "editResume".
        ResumeSaveUpdatePanel.Update();
    }
    protected void Edit_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            DbFactory DF = new DbFactory();
            IDb Db = DF.DriverDb();
            Db.Open();
            // Only Remark is written; all other resume fields stay read-only here.
            string[,] strValue = new string[1, 4];
            strValue[0, 0] = "Remark";
            strValue[0, 1] = Remark.Text;
            strValue[0, 2] = "NVarChar";
            strValue[0, 3] = "0";
            int resumeId;
            // EditId comes from the last "editResume" command, so this saves to the resume shown
            // in the panel.
            int.TryParse(EditId.Value, out resumeId);
            Db.Update("Resume", strValue, string.Format("ResumeId ={0}", resumeId));

            Db.Close();
            Msg.Text = "简历备注修改成功";
            Msg.Visible = true;
            Bind();
            MsgUpdatePanel.Update();
            ResumeListUpdatePanel.Update();
        }
    }
}
