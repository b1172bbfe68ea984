/*
 * Runs an admin page for the notices of the current site language: a paged list with keyword
 * search, delete, and one form shared by add and edit. The SaveType label records which mode the
 * form is in. NoticeList_RowCommand sets it, together with EditId when editing, and Save_Click
 * branches on it to insert or update. Bind reloads the list after every change and keeps an active
 * keyword filter through the IsSearch hidden field. Role _a gates adding, _b editing and _c
 * deleting, both when rows are drawn and again inside the handlers.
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

public partial class manage_Notice : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.Visible = false;
        if (!IsPostBack)
        {
            // Without the add role, the save button starts disabled on first load. RowCommand
            // enables it again when a mode is chosen.
            if (!PelsaVio.Web.ManagerLogin.ValidateRole("D_Notice.aspx_a"))
            {
                Save.Enabled = false;
            }
            
            Bind();
        }
    }
     
    
    protected void Bind()
    {
        //取数据
        DbFactory dbf = new DbFactory();
        IDb idb = dbf.DriverDb();
        idb.Open();
        string filter;
        if (IsSearch.Value == "1")
        {
            // The keyword clause is added only when the box is non-empty, and doubled single
            // quotes keep the keyword inside the quoted LIKE patterns. Once Search_Click has set
            // IsSearch, later binds keep applying the filter.
            filter = string.Format("SiteLanguage={0} ", PelsaVio.Web.ManageSiteInfo.SiteLanguage());
            string key = NoticeTitleKey.Text;
            if (!(key == "" || key == null))
            {
                filter = string.Format("{0} AND (Title LIKE '%{1}%' OR NoticeContent LIKE '%{1}%')", filter, key.Replace("'", "''"));
            }
        }
        else
        {
            filter = string.Format("SiteLanguage={0} ", PelsaVio.Web.ManageSiteInfo.SiteLanguage());
        }
        // Notices are listed newest first.
        DataTable dt = idb.DataTable("NoticeId,Title,AddTime", "Notice", filter, "AddTime DESC");
        idb.Close();
        NoticeList.DataSource = dt;
        NoticeList.DataBind();
        // Every bind resets AddTime to the current server time. For this reason the edit branch of
        // Save_Click saves the edited time before it calls Bind.
        AddTime.Text = DateTime.Now.ToString();
    }
    protected void NoticeList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        NoticeList.PageIndex = e.NewPageIndex;
        Bind();
    }

    protected void NoticeList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        
    }
    protected void NoticeList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowIndex = e.RowIndex;
        // The delete role _c is checked again here because RowDataBound only disables the button.
        if (!ManagerLogin.ValidateRole("D_Notice.aspx_c"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        // RowIndex and DataKeys both count only the rows of the current page, and the first key
        // value is the notice id.
        string noticeId = NoticeList.DataKeys[rowIndex].Values[0].ToString();
        //取数据
        DbFactory dbf = new DbFactory();
        IDb idb = dbf.DriverDb();
        idb.Open();
        idb.Delete("notice", string.Format("NoticeId={0}", noticeId));
        idb.Close();
        Bind();
        Msg.Text = "公告删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
        NoticeListUpdatePanel.Update();
    }
    protected void NoticeList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        
    }
    protected void NoticeList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        
    }
    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }
    protected void NoticeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Button AddBt = (Button)e.Row.FindControl("AddBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        // DelBt exists only in data rows. When it is found, AddBt and EditBt from the same row are
        // used without their own null checks.
        if (DelBt != null)
        {
            //权限
            if (!PelsaVio.Web.ManagerLogin.ValidateRole("D_Notice.aspx_a"))
            {
                AddBt.Enabled = false;
            }
            if (!PelsaVio.Web.ManagerLogin.ValidateRole("D_Notice.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!PelsaVio.Web.ManagerLogin.ValidateRole("D_Notice.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
    }
   
    protected void AddTimeCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            // Convert.ToDateTime parses with the server's current culture. Any text it rejects,
            // including an empty box, throws, so the validator fails and Save_Click sees IsValid
            // as false.
            Convert.ToDateTime(AddTime.Text);
            args.IsValid = true;
        }
        catch
        {
            args.IsValid = false;
            
        }
    }
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string saveType = SaveType.Text.Trim();
            // Only the add text set by the addNotice command takes this branch. Any other value in
            // SaveType goes to the update branch.
            if (saveType == "添加")
            {
                if (!ManagerLogin.ValidateRole("D_Notice.aspx_a"))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                //保存数据
                DbFactory dbf = new DbFactory();
                IDb idb = dbf.DriverDb();
                idb.Open();
                // Each row holds a column name, a value, a type name and a number passed to
                // Insert. The rows are title, content, time and the current site language.
                string[,] paramsString = new string[4, 4];
                paramsString[0, 0] = "Title";
                paramsString[0, 1] = NoticeTitle.Text;
                paramsString[0, 2] = "NVarChar";
                paramsString[0, 3] = "0";
                paramsString[1, 0] = "NoticeContent";
                paramsString[1, 1] = NoticeContent.Value.ToString();
                paramsString[1, 2] = "NText";
                paramsString[1, 3] = "0";
                paramsString[2, 0] = "AddTime";
                paramsString[2, 1] = AddTime.Text;
                paramsString[2, 2] = "dateTime";
                paramsString[2, 3] = "0";
                paramsString[3, 0] = "SiteLanguage";
                paramsString[3, 1] = PelsaVio.Web.ManageSiteInfo.SiteLanguage();
                paramsString[3, 2] = "int";
                paramsString[3, 3] = "0";

                idb.Insert("Notice", paramsString);
                idb.Close();
                Msg.Text = "公告添加成功！";
                Msg.Visible = true;

                // After an insert the form is cleared, so the next save starts from an empty
                // notice.
                NoticeTitle.Text = "";
                NoticeContent.Value = "";
                Bind();
                AddTime.Text = DateTime.Now.ToString();

            }
            else
            {
                if (!ManagerLogin.ValidateRole("D_Notice.aspx_b"))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                //更新数据
                DbFactory dbf = new DbFactory();
                IDb idb = dbf.DriverDb();
                idb.Open();
                // The edited time is kept before Bind overwrites AddTime with the current time. It
                // is written back at the end, so the form still shows the saved value.
                string newtime = AddTime.Text.ToString(); 
                // The update writes only title, time and content. SiteLanguage stays as it was set
                // when the notice was inserted.
                string[,] paramsString = new string[3, 4];
                paramsString[0, 0] = "Title";
                paramsString[0, 1] = NoticeTitle.Text.ToString();
                paramsString[0, 2] = "NVarChar";
                paramsString[0, 3] = "0";
                paramsString[1, 0] = "AddTime";
                paramsString[1, 1] = newtime;
                paramsString[1, 2] = "DateTime";
                paramsString[1, 3] = "0";
                paramsString[2, 0] = "NoticeContent";
                paramsString[2, 1] = NoticeContent.Value.ToString();
                paramsString[2, 2] = "NText";
                paramsString[2, 3] = "0";
                int editId;
                // A missing or non-numeric EditId parses to 0, and the update then targets
                // NoticeId = 0.
                int.TryParse(EditId.Value, out editId);
                idb.Update("Notice", paramsString, string.Format("NoticeId ={0}", editId));
                idb.Close();
                Msg.Text = "公告更新成功！";
                Msg.Visible = true;
                Bind();

                AddTime.Text = newtime;
            }
            // Both branches refresh the message and list panels here. A failed permission check
            // returns earlier and refreshes only the message panel.
            MsgUpdatePanel.Update();
            NoticeListUpdatePanel.Update();

        }

    }
    protected void NoticeList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string commandName = e.CommandName;
        string value = e.CommandArgument.ToString();
        switch (commandName)
        {
            case "addNotice":
                SaveType.Text = "添加";
                Save.Text = "添加公告";
                // Enabling Save here overrides the first-load disable. From then on, the role
                // checks in Save_Click decide whether a save succeeds.
                Save.Enabled = true;

                NoticeTitle.Text = "";
                NoticeContent.Value = "";
                // A new notice defaults to the current server time, and the server validator
                // checks this value on save.
                AddTime.Text = DateTime.Now.ToString();
                break;
            case "editNotice":
                SaveType.Text = "编辑";

                Save.Text = "编辑公告";
                Save.Enabled = true;

                // EditId keeps the raw argument for Save_Click. The parsed value below is used
                // only for the lookup.
                EditId.Value = value;
                //取数据
                DbFactory dbf = new DbFactory();
                IDb idb = dbf.DriverDb();
                idb.Open();
                int noticeId;
                // A non-numeric argument parses to 0, and the lookup then asks for noticeId=0.
                int.TryParse(value, out noticeId);
                DataRow dr = idb.TopRow("Title,NoticeId,NoticeContent,AddTime", "notice", string.Format("noticeId={0}", noticeId), "");
                idb.Close();
                NoticeTitle.Text = (string)dr["Title"];
                NoticeContent.Value = (string)dr["NoticeContent"];
                AddTime.Text = (string)dr["AddTime"];
                break;
        }
        // The form panel is refreshed after any command, so the cleared or loaded fields become
        // visible.
        NoticeSaveUpdatePanel.Update();
    }
    
}
