/*
 * Manages polls for the current site language: a grid lists them, and one shared form adds or
 * edits a poll. Options and their vote counts are typed one per line. Save_Click joins each list
 * with "|" into LabelStr and ValueStr, and RowCommand turns "|" back into line breaks for editing.
 * VoteNum stores the option count, and the count list is cut to that length, which is why
 * ValueStrValidator must pass first. The fixed role keys "D_Vote.aspx_a", "_b" and "_c" gate add,
 * edit and delete.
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

public partial class manage_Vote : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.Visible = false;
        if (!this.IsPostBack)
        {
            // Save is disabled at first load without the add role; Save_Click still checks the
            // matching role itself before writing.
            if (!ManagerLogin.ValidateRole("D_Vote.aspx_a"))
            {
                this.Save.Enabled = false;
            }
            this.Bind();
        }
    }

    protected void Bind()
    {
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // No deleted flag is filtered here, because deletes remove the row outright.
        String where = String.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage());
        DataTable dt = db.DataTable("VoteId,Title,Type,Locked", "Vote", where, "VoteId DESC");
        db.Close();

        this.VoteList.DataSource = dt;
        this.VoteList.DataBind();
    }

    protected void VoteList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        this.VoteList.PageIndex = e.NewPageIndex;
        this.Bind();
    }
    protected void VoteList_RowCancelingEdit(object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
    {
    }
    //删除
    protected void VoteList_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
    {
        int DelIndex = e.RowIndex;
        if (!ManagerLogin.ValidateRole("D_Vote.aspx_c"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string VoteId = this.VoteList.DataKeys[DelIndex].Values[0].ToString();

        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        String where = String.Format("VoteId={0}", VoteId);
        // This is a hard delete of the poll row; the grid is rebound so it disappears.
        db.Delete("vote", where);
        db.Close();

        this.Bind();
        this.Msg.Text = "投票删除成功！";
        this.Msg.Visible = true;

        MsgUpdatePanel.Update();
        VoteListUpdatePanel.Update();
    }
    //编辑行
    protected void VoteList_RowEditing(object sender, System.Web.UI.WebControls.GridViewEditEventArgs e)
    {
    }
    protected void VoteList_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
    {
    }
    protected void VoteList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        //如果不具有权限不显示
        Button AddBt = (Button)e.Row.FindControl("AddBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        // Only rows containing DelBt are checked, and each button is disabled separately by its
        // own role key.
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole("D_Vote.aspx_a"))
            {
                AddBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_Vote.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_Vote.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
    }

    //票数的行数不少于选项的行数（与 VoteNumValidate 相同，按 Save_Click 的分行计算）
    protected void ValueStrValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        char[] newLines = new char[2] { '\n', '\r' };
        // Example: options "Yes\r\nNo\r\n" trim to "Yes\r\nNo", giving 2 entries; counts "10\r\n5"
        // give 2, which passes, while a lone "10" gives 1 and fails.
        args.IsValid = this.ValueStr.Text.Trim(newLines).Replace("\r\n", "|").Split('|').Length >= this.LabelStr.Text.Trim(newLines).Replace("\r\n", "|").Split('|').Length;
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        // IsValid includes ValueStrValidator, so the partial Join below always has at least
        // VoteNum count entries.
        if (this.IsValid)
        {
            String SaveType = this.SaveType.Text.Trim();
            //添加
            if (SaveType == "添加")
            {
                if (!ManagerLogin.ValidateRole("D_Vote.aspx_a"))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                int VoteNum = 0;
                String LabelStr = "";
                String ValueStr = "";
                //处理Labels
                String _labels = this.LabelStr.Text;
                // Trim removes only leading and trailing line breaks, so trailing blank lines do
                // not add empty options. Blank lines in the middle still give empty entries, and a
                // "|" typed inside an option also splits it.
                string[] labels = _labels.Trim(new char[2] { '\n', '\r' }).Replace("\r\n", "|").Split('|');
                VoteNum = labels.Length;
                LabelStr = String.Join("|", labels);
                //处理values
                String _values = this.ValueStr.Text;
                string[] values = _values.Trim(new char[2] { '\n', '\r' }).Replace("\r\n", "|").Split('|');
                // Only the first VoteNum counts are kept; for example, 3 options with counts
                // 1|2|3|4 store "1|2|3". A shorter list would make String.Join throw, which the
                // validator prevents.
                ValueStr = String.Join("|", values, 0, VoteNum); ;

                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // Type and Locked take the selected list values and are stored as bits.
                String[,] voteRecord = {
							 {"Title",VoteTitle.Text,"NVarChar","32"},
							 {"VoteNum",VoteNum.ToString(),"int","0"},
							 {"Type",this.TypeList.SelectedValue,"bit","0"},
							 {"Locked",this.LockedList.SelectedValue,"bit","0"},
							 {"LabelStr",LabelStr,"NText","0"},
							 {"ValueStr",ValueStr,"NText","0"},
							 {"SiteLanguage",ManageSiteInfo.SiteLanguage().ToString(),"int","0"},
						};
                db.Insert("Vote", voteRecord);
                db.Close();

                this.Msg.Text = "投票添加成功！";
                this.Msg.Visible = true;

                VoteTitle.Text = "";
                this.LabelStr.Text = "";
                this.ValueStr.Text = "";
                // SelectedIndex -1 clears both selections for the next entry.
                TypeList.SelectedIndex = -1;
                LockedList.SelectedIndex = -1;

                this.Bind();
            }
            else
            {//编辑
                if (!ManagerLogin.ValidateRole("D_Vote.aspx_b"))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                int VoteNum = 0;
                String LabelStr = "";
                String ValueStr = "";
                //处理Labels
                String _labels = this.LabelStr.Text;
                // This is the same parsing as the add branch, so edited polls keep the same option
                // and count rules.
                string[] labels = _labels.Trim(new char[2] { '\n', '\r' }).Replace("\r\n", "|").Split('|');
                VoteNum = labels.Length;
                LabelStr = String.Join("|", labels);
                //处理values
                String _values = this.ValueStr.Text;
                string[] values = _values.Trim(new char[2] { '\n', '\r' }).Replace("\r\n", "|").Split('|');
                ValueStr = String.Join("|", values, 0, VoteNum); ;

                int EditVoteId;
                // EditId was set by RowCommand; if it does not parse, the update targets VoteId 0.
                int.TryParse(EditId.Value, out EditVoteId);

                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                String[,] voteRecord = {
							 {"Title",VoteTitle.Text,"NVarChar","32"},
							 {"VoteNum",VoteNum.ToString(),"int","0"},
							 {"Type",this.TypeList.SelectedValue,"bit","0"},
							 {"Locked",this.LockedList.SelectedValue,"bit","0"},
							 {"LabelStr",LabelStr,"NText","0"},
							 {"ValueStr",ValueStr,"NText","0"},
						};
                // An edit leaves SiteLanguage as it was inserted.
                db.Update("Vote", voteRecord, String.Format("VoteId ={0}", EditVoteId));
                db.Close();

                this.Msg.Text = "投票更新成功！";
                this.Msg.Visible = true;

                this.Bind();
            }
            MsgUpdatePanel.Update();
            VoteListUpdatePanel.Update();
        }
    }
    //增加、编辑
    protected void VoteList_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {
        string CommandName = e.CommandName;
        string CommandArgument = e.CommandArgument.ToString();
        switch (CommandName)
        {
            case "addVote":
                this.SaveType.Text = "添加";
                Save.Text = "添加投票";
                // The button is re-enabled whenever the form is opened, and Save_Click repeats the
                // role check.
                Save.Enabled = true;
                //初始化
                VoteTitle.Text = "";
                LabelStr.Text = "";
                ValueStr.Text = "";
                break;
            case "editVote":

                this.SaveType.Text = "编辑";
                Save.Text = "编辑投票";
                Save.Enabled = true;
                EditId.Value = CommandArgument;
                //显示编辑区
                int VoteId;
                int.TryParse(CommandArgument, out VoteId);
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("Title,VoteId,Type,Locked,LabelStr,ValueStr", "vote", String.Format("voteId={0}", VoteId), "");
                db.Close();
                VoteTitle.Text = (string)dr["Title"];
                // The stored text is lowercased before selection, so the list item values must be
                // lower case to match.
                TypeList.SelectedValue = ((string)dr["Type"]).ToLower();
                LockedList.SelectedValue = ((string)dr["Locked"]).ToLower();
                // Stored "|" separators become line breaks again, which is the reverse of
                // Save_Click's joining.
                LabelStr.Text = ((string)dr["LabelStr"]).Replace("|", "\r\n");
                ValueStr.Text = ((string)dr["ValueStr"]).Replace("|", "\r\n");
                break;
        }
        // Only the form panel is refreshed; the grid is left as it is.
        this.VoteSaveUpdatePanel.Update();
    }
}
