/*
 * Admin page for the job postings of one menu. Bind checks permissions, reads the menu name, lists
 * jobs newest end time first, and resets the form's start time and content to the menu's template.
 * The hidden IsSearch field selects keyword filtering. Row commands switch the shared form between
 * add and edit. Save_Click checks the matching permission, inserts or updates, then rebinds.
 * Permission codes follow 5_<menu>_<letter>, where d allows add, b edit and c delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelsaVio.Web;
using PelsaVio.Data;
using PelsaVio.Data.Xml;

public partial class manage_JobList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        Msg.Visible = false;
        Msg.CssClass = "msg";
        if (!IsPostBack)
        {
            Bind();
        }
    }

    protected void Bind()
    {
        string _menuId = ManageSiteInfo.GetMenuId();
        // Only add permission is checked here. Edit and delete are gated per row in
        // JobList_RowDataBound and again inside the handlers.
        if (!ManagerLogin.ValidateRole(string.Format("5_{0}_d", _menuId)))
        { Save.Enabled = false; }
        DbFactory df = new DbFactory();
        IDb dbObj = df.DriverDb();
        dbObj.Open();
        DataRow dr = dbObj.TopRow("MenuName,MenuId,FileName", "menu", string.Format("MenuId={0}", _menuId), "");
        string menuName = (string)dr["MenuName"];
        MenuName.Text = menuName;
        SearchMenuName.Text = menuName;
        string whereC;
        // Search mode persists in the hidden IsSearch field until Save_Click resets it to "0".
        if (IsSearch.Value == "1")
        {
            whereC = string.Format("MenuId={0}", _menuId);
            string keyword = SearchKey.Text; 
            if (!(keyword == "" || keyword == null))
                whereC = string.Format("{0} AND (Title LIKE '%{1}%' OR JobContent LIKE '%{1}%')", whereC, keyword.Replace("'", "''"));
        }
        else
        { whereC = string.Format("MenuId={0}", _menuId); }
        DataTable dt = dbObj.DataTable("JobId,Title,StartTime,EndTime", "Job", whereC, "EndTime DESC");
        // The template is read on the same open connection, before it is closed.
        DataRow configRow = dbObj.TopRow("JobContentTemplate", "JobConfig", string.Format("MenuId={0}", _menuId) ,"");
        dbObj.Close();
        JobList.DataSource = dt;
        JobList.DataBind();
        // Every Bind overwrites StartTime and JobContent. That is why the edit branch of
        // Save_Click restores them after rebinding.
        StartTime.Text = System.DateTime.Now.ToString();//预设为当前日期
        JobContent.Value = configRow["JobContentTemplate"].ToString();
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string _menuId = ManageSiteInfo.GetMenuId();
            string _fileName = ManageSiteInfo.GetFileName();
            string _siteLanguage = ManageSiteInfo.SiteLanguage();
            string saveType = SaveType.Text.Trim();
            if (saveType == "添加")
            {
                if (!ManagerLogin.ValidateRole(string.Format("5_{0}_d", _menuId)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                DbFactory Df = new DbFactory();
                IDb dbObj = Df.DriverDb();
                dbObj.Open();
                // The dates are passed as text with type DateTime. CustomValidator1_ServerValidate
                // checks beforehand that they convert.
                string[,] dataValue = {
                 {"MenuId", _menuId,"int","0"}
                 ,{"Title",JobTitle.Text,"NVarChar","0"}
                 ,{"JobContent",JobContent.Value.ToString(),"NText","0"}
                 ,{"StartTime",StartTime.Text,"DateTime","0"}
                 ,{"EndTime",EndTime.Text,"DateTime","0"}
                 ,{"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                 
                };
                dbObj.Insert("Job", dataValue);
                dbObj.Close();
                Msg.Text = "职位添加成功！";
                Msg.Visible = true;
                JobTitle.Text = "";
                JobContent.Value = "";
                StartTime.Text = System.DateTime.Now.ToString();
                // Search mode is reset, so the rebound list shows every job of the menu.
                IsSearch.Value = "0";
                Bind();
            }
            else
            {//修改
                if (!ManagerLogin.ValidateRole(string.Format("5_{0}_b", _menuId)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                DbFactory Df = new DbFactory();
                IDb dbObj = Df.DriverDb();
                dbObj.Open();
                // The start time and content are captured here because the Bind below resets both
                // fields.
                string _startTime = StartTime.Text.ToString();
                string _content = JobContent.Value;
                string[,] dataValue = {
                 {"Title",JobTitle.Text,"NVarChar","0"}
                 ,{"JobContent",_content,"NText","0"}
                 ,{"StartTime",StartTime.Text,"DateTime","0"}
                 ,{"EndTime",EndTime.Text,"DateTime","0"}
                 
                };
                int _editId;
                // A non-numeric EditId leaves _editId at 0, so the update then targets JobId=0.
                int.TryParse(EditId.Value, out _editId);
                dbObj.Update("Job", dataValue, string.Format("JobId ={0}", _editId));
                dbObj.Close();
                Msg.Text = "职位更新成功！";
                Msg.Visible = true;
                IsSearch.Value = "0";
                Bind(); //分类中如果有修改过分类内容，更新绑定后要重置表单内容
                StartTime.Text = _startTime;
                JobContent.Value = _content;

            }
            MsgUpdatePanel.Update();
            JobListUpdatePanel.Update();
        }
    }



    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            // Convert.ToDateTime parses with the current culture. Unparseable text throws
            // FormatException, which marks the value invalid.
            DateTime time1 = Convert.ToDateTime(args.Value);
            args.IsValid = true;
        }
        catch
        {
            args.IsValid = false;
        }
    }

    protected void JobList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        JobList.PageIndex = e.NewPageIndex;
        this.Bind();
    }
    protected void JobList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }
    protected void JobList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowIndex = e.RowIndex;
        if (!ManagerLogin.ValidateRole(string.Format("5_{0}_c", ManageSiteInfo.GetMenuId())))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string _Id = JobList.DataKeys[rowIndex].Values[0].ToString();
        DbFactory Df = new DbFactory();
        IDb dbObj = Df.DriverDb();
        dbObj.Open();
        dbObj.Delete("job", string.Format("JobId={0}", _Id));
        dbObj.Close();
        Bind();
        Msg.Text = "职位删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
    }
    protected void JobList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    protected void JobList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }

    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }

    protected void JobList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // DataItemIndex counts across all pages, so this gives the row's position on the current
        // page. For example, page index 1, size 10 and item 12 gives 2. Header rows, at -1, return
        // early.
        int i = e.Row.DataItemIndex - JobList.PageIndex * JobList.PageSize;
        if (i < 0)
        {
            return;
        }
        string _menuId = ManageSiteInfo.GetMenuId();
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button AddBt = (Button)e.Row.FindControl("AddBt");
        // Rows without DelBt are skipped. Each button is disabled when its permission code is
        // missing.
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole(string.Format("5_{0}_d", _menuId)))
            { AddBt.Enabled = false; }
            if (!ManagerLogin.ValidateRole(string.Format("5_{0}_c", _menuId)))
            { DelBt.Enabled = false; }
            if (!ManagerLogin.ValidateRole(string.Format("5_{0}_b", _menuId)))
            { EditBt.Enabled = false; }

        }

    }
    protected void JobList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string _commandName = e.CommandName;
        string _commandArgument = e.CommandArgument.ToString();
        switch(_commandName)
        {
            case "addJob":
                SaveType.Text = "添加";
                Save.Text = "添加职位";
                Save.Enabled = true;
                JobTitle.Text = "";
                DbFactory Df = new DbFactory();
                IDb dbObj = Df.DriverDb();
                dbObj.Open();
                DataRow dr = dbObj.TopRow("JobContentTemplate", "JobConfig", string.Format("MenuId={0}", ManageSiteInfo.GetMenuId()),"");
                dbObj.Close();
                // Adding starts from the menu's stored template rather than an empty editor.
                JobContent.Value = dr["JobContentTemplate"].ToString();
                break;

            case "editJob":
                 SaveType.Text = "编辑"; Save.Text = "编辑职位"; Save.Enabled = true;
                 // The raw argument is kept in EditId for Save_Click to parse.
                 EditId.Value = _commandArgument;
                DbFactory df = new DbFactory();
                IDb dbObj1 = df.DriverDb();
                dbObj1.Open();
                int _jobId;
                int.TryParse(_commandArgument, out _jobId);
                // The row is read with "*", and only Title, JobContent, StartTime and EndTime are
                // used from it.
                DataRow jobRow = dbObj1.TopRow("*", "job", string.Format("jobId={0}", _jobId),"");
                dbObj1.Close();
                JobTitle.Text = (string)jobRow["Title"];
                JobContent.Value = (string)jobRow["JobContent"];
                StartTime.Text = (string)jobRow["StartTime"];
                EndTime.Text = (string)jobRow["EndTime"];
                break;

        }
        // The form panel is refreshed so the partial response shows the switched mode and the
        // loaded values.
        JobSaveUpdatePanel.Update();
    }
}
