/*
 * Lists the feedback messages of the current admin menu in a grid and lets an admin filter them,
 * open one in an edit panel, answer it, audit or unaudit it, and delete it. Bind is the single
 * refresh path. Every action writes through a fresh IDb from DbFactory, closes it, then calls Bind
 * so the grid matches the database. RowCommand copies the opened message's id into the EditId
 * hidden field, and Edit_Click and the two audit handlers read it back through GetEditId, so a
 * message must be opened before those buttons act on the intended row. Update panels are refreshed
 * explicitly after each change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.SessionState;

using PelsaVio.Data;
using PelsaVio.Web;

public partial class manage_MessageList : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The notice label is hidden on every request, so a message shows only on the postback
        // that sets it.
        Msg.Visible = false;
        if (!IsPostBack)
        {
            // On postbacks the grid keeps its view state, and only the handlers below rebind it.
            Bind();
        }
    }

    //绑定列表
    protected void Bind()
    {
        string MenuId = ManageSiteInfo.GetMenuId();//当前菜单
        string menuName = ManageSiteInfo.GetMenuName();//当前菜单名称
        MenuName.Text = menuName;
        EditMenuName.Text = menuName;
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        //是否搜索
        string whereSql;
        // Search_Click sets IsSearch to "1" and it stays set for later postbacks, so paging after
        // a search keeps the same filter.
        if (IsSearch.Value == "1")
        {
            string isAnswer = IsAnswerList.SelectedValue.ToString();
            int isAnswerValue;
            // The list value "10", or any value that is not a number, drops the IsAnswer condition
            // and matches every message of the menu.
            if (isAnswer == "10" || !int.TryParse(isAnswer, out isAnswerValue))
            {
                whereSql = string.Format("MenuId={0} ", MenuId);
            }
            else
            {
                whereSql = string.Format("MenuId={0} AND IsAnswer = ({1})", MenuId, isAnswerValue);
            }
            string titleKey = MessageTitleKey.Text;
            if (!(titleKey == "" | titleKey == null))
            {
                // Single quotes are doubled before the keyword goes into the LIKE literal, so a'b
                // becomes a''b; the keyword is matched against both title and content.
                whereSql = string.Format("{0} AND (Title LIKE '%{1}%' OR MessageContent LIKE '%{1}%') ", whereSql, titleKey.Replace("'", "''"));
            }
        }
        else
        {
            whereSql = string.Format("MenuId={0}",MenuId);
        }
        // Sorting IsAnswer ascending puts unanswered messages first, with the newest first within
        // each group.
        DataTable MessageData = db.DataTable("MessageId,Title,AddIp,AddTime,IsAnswer,IsAuditing", "Message", whereSql, "IsAnswer ASC,AddTime DESC");
        db.Close();
        this.MessageList.DataSource = MessageData;
        this.MessageList.DataBind();
    }

    //分页页码
    protected void MessageList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging only changes PageIndex; Bind reloads the whole result and the grid shows the new
        // page.
        this.MessageList.PageIndex = e.NewPageIndex;
        Bind();
    }

    protected void MessageList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {

    }


    //删除
    protected void MessageList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowIndex = e.RowIndex;
        // DataKeys is indexed by the row's position on the current page, and its first key value
        // is the MessageId.
        string MessageId = this.MessageList.DataKeys[rowIndex].Values[0].ToString();
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        db.Delete("Message", string.Format("MessageId={0}", MessageId));
        db.Close();
        Bind();
        Msg.Text = "反馈删除成功！";
        Msg.Visible = true;
        // The notice panel is updated explicitly so the message appears after the partial
        // postback.
        MsgUpdatePanel.Update();
    }


    protected void MessageList_RowEditing(object sender, GridViewEditEventArgs e)
    {

    }

    protected void MessageList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }

    //搜索
    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }



    //删除按钮权限
    protected void MessageList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // DataItemIndex counts across all pages, so subtracting the page offset gives the position
        // on this page: page 2 with size 10 turns 23 into 3. Header and footer rows come out
        // negative and are skipped.
        int dataIndex = e.Row.DataItemIndex - MessageList.PageIndex * MessageList.PageSize;
        if (dataIndex < 0)
        {
            return;
        }

        string menuId = ManageSiteInfo.GetMenuId();
        //获取修改,删除按钮
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        // Only rows that contain the buttons are checked. Role suffix a controls delete, and the
        // edit button stays enabled if the manager holds either suffix b or suffix c.
        if (DelBt != null)
        {
            //删除
            if (!ManagerLogin.ValidateRole(string.Format("4_{0}_a", menuId)))
            {
                DelBt.Enabled = false;
            }
            //修改,审核等
            if (!ManagerLogin.ValidateRole(string.Format("4_{0}_b", menuId)) && !ManagerLogin.ValidateRole(string.Format("4_{0}_c", menuId)))
            {
                EditBt.Enabled = false;
            }       
        }
    }

    //选择参数判断
    protected void MessageList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string commandName = e.CommandName;
        string commandArgument = e.CommandArgument.ToString();
        // Only the editMessage command is handled; any other command just refreshes the edit
        // panel.
        switch (commandName)
        {                
            case "editMessage":
                string menuId = ManageSiteInfo.GetMenuId();
                //审核权限
                if (!ManagerLogin.ValidateRole(string.Format("4_{0}_c", menuId)))
                {
                    this.AuditingLinkButton.Enabled = false;
                    this.NoAuditingLinkButton.Enabled = false;
                }
                else
                {
                    this.AuditingLinkButton.Enabled = true;
                    this.NoAuditingLinkButton.Enabled = true;
                }
                //修改权限
                if (!ManagerLogin.ValidateRole(string.Format("4_{0}_b", menuId)))
                {
                    this.Edit.Enabled = false;
                }
                else
                {
                    this.Edit.Enabled = true;
                }
                // Clearing the edit panel's CSS class drops whatever class the markup gives it.
                // EditId keeps the id for GetEditId in the save and audit handlers.
                MessageEditPanel.CssClass = "";
                EditId.Value = commandArgument;
                string MessageId = commandArgument;
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();                
                // The menu's MessageConfig row gives the number of extra fields and their
                // captions; it is read on the same connection as the message itself.
                DataRow configData = db.TopRow("MessageConfigId,FieldNum,Field0,Field1,Field2,Field3,Field4,Field5,Field6,Field7,Field8,Field9,Field10,Field11,Field12,Field13,Field14", "MessageConfig", string.Format("MenuId={0}", menuId), "");
                DataRow MessageDataRow = db.TopRow("MemberId,IsAuditing,IsAnswer,Title,AddIp,AddTime,MessageId,MessageContent,Answer,Field0,Field1,Field2,Field3,Field4,Field5,Field6,Field7,Field8,Field9,Field10,Field11,Field12,Field13,Field14", "Message", string.Format("MessageId={0}", MessageId), "");
                db.Close();
                // Row values are read as strings, so Convert.ToBoolean expects text such as "True"
                // or "False".
                if (Convert.ToBoolean((string)MessageDataRow["IsAuditing"]))
                {
                    IsAuditingLabel.Text = "已审核";
                }
                else
                {
                    IsAuditingLabel.Text = "未审核";
                }
                if (Convert.ToBoolean((string)MessageDataRow["IsAnswer"]))
                {
                    IsAnswerLabel.Text = "已回复";
                }
                else
                {
                    IsAnswerLabel.Text = "未回复";
                }
                //发信来源
                string fromMemberId = (string)MessageDataRow["MemberId"];
                // A MemberId of "0" marks a message from a visitor, shown without a link; any
                // other id links to the member page.
                if (fromMemberId == "0")
                {
                    MemberHyperLink.Text = "游客";
                    MemberHyperLink.NavigateUrl = "";
                }
                else
                {
                    MemberHyperLink.Text = string.Format("会员 [ID:{0}]", fromMemberId);
                    MemberHyperLink.NavigateUrl = "Member.aspx";
                }
                //字段名称
                int fieldNum = Convert.ToInt32((string)configData["FieldNum"]);
                FieldNum.Value = fieldNum.ToString();
                for (int i = 0; i < fieldNum; i++)
                {
                    string FieldName = (string)configData["Field" + i.ToString()];
                    string Field;
                    try
                    {
                        // If the value cannot be read as a string, such as a missing column or a
                        // database null, the label shows "-" instead.
                        Field = (string)MessageDataRow["Field" + i.ToString()];
                    }
                    catch
                    {
                        Field = "-";
                    }
                    // Labels are found by name inside the same container as FieldName0 and Field0,
                    // so the markup must name them FieldName0…FieldName14 and Field0…Field14.
                    Label FieldNameControl = (Label)FieldName0.Parent.FindControl("FieldName" + i.ToString());
                    Label FieldControl = (Label)Field0.Parent.FindControl("Field" + i.ToString());
                    // A pair is written only when both caption and value are present; untouched
                    // labels keep whatever text they had.
                    if (!(FieldName == null | Field == null))
                    {
                        FieldNameControl.Text = FieldName;
                        FieldControl.Text = Field;
                    }
                }

                //标题
                ShowMessageId.Text = (string)MessageDataRow["MessageId"];
                MessageTitle.Text=(string)MessageDataRow["Title"];
                MessageContent.Value = (string)MessageDataRow["MessageContent"];
                AddTime.Text=(string)MessageDataRow["AddTime"];
                AddIp.Text = (string)MessageDataRow["AddIp"];
                Answer.Value = (string)MessageDataRow["Answer"];                
                break;
        }
        // Refreshed for any command so the edit panel shows the new permission states and field
        // values.
        MessageSaveUpdatePanel.Update();
    }

    //当前编辑的反馈编号
    protected int GetEditId()
    {
        int editId;
        // TryParse leaves 0 when EditId is empty or not a number, so the update then targets
        // MessageId 0.
        int.TryParse(EditId.Value, out editId);
        return editId;
    }

    //实现回复功能
    protected void Edit_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Each row gives a column name, value, type name and size for db.Update. Answering
            // also sets the answer time and marks the message both answered and audited.
            string[,] row ={
                            {"Answer",Answer.Value.ToString(),"NText","0"},
                            {"AnswerTime",System.DateTime.Now.ToString(),"DateTime","0"},
                            {"IsAnswer",true.ToString(),"Bit","0"},
                            {"IsAuditing",true.ToString(),"Bit","0"}
                            };
            db.Update("Message", row, string.Format("MessageId ={0}", GetEditId()));
            db.Close();
            Msg.Text = "反馈回复成功！同时被审核。";
            Msg.Visible = true;
            // Rebinding reloads the grid so the changed status and sort order show at once.
            Bind();
            MsgUpdatePanel.Update();
            MessageListUpdatePanel.Update();
        }
    }
    //审核通过
    protected void AuditingLinkButton_Click(object sender, EventArgs e)
    {
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // Only IsAuditing changes; the answer and the answered flag are left as they are.
        string[,] row ={                            
                            {"IsAuditing",true.ToString(),"Bit","0"}
                            };
        db.Update("Message", row, string.Format("MessageId ={0}", GetEditId()));
        db.Close();
        Msg.Text = "审核成功！";
        Msg.Visible = true;
        Bind();
        MsgUpdatePanel.Update();
        MessageListUpdatePanel.Update();
    }

    //取消审核
    protected void NoAuditingLinkButton_Click(object sender, EventArgs e)
    {
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // Sets IsAuditing to false for the message held in EditId.
        string[,] row ={                            
                            {"IsAuditing",false.ToString(),"Bit","0"}
                            };
        db.Update("Message", row, string.Format("MessageId ={0}", GetEditId()));
        db.Close();
        Msg.Text = "取消审核成功！";
        Msg.Visible = true;
        Bind();
        MsgUpdatePanel.Update();
        MessageListUpdatePanel.Update();
    }

    protected void MessageListUpdatePanel_Init(object sender, EventArgs e)
    {
        string jsScript = "fieldTrLabelShow();";
        // The fixed key and Page type register the call once per request; the client function
        // fieldTrLabelShow must exist in the page.
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "fieldTrLabelShow", jsScript, true);
    }
}
