/*
 * Manages the friend links of the admin area: it lists the links for the current site language in
 * a paged GridView and lets the user add, edit or delete them, subject to role checks. Bind
 * reloads the grid from the FriendLink table and runs after every change or page switch.
 * RowCommand puts the shared form into add or edit mode by writing SaveType, EditId and the logo
 * controls. Save_Click reads those values back to choose between insert and update. Results show
 * in Msg and are pushed to the browser by updating the matching UpdatePanels, because the page
 * works through partial postbacks.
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

public partial class manage_FriendLink :System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Msg is hidden on every request so that a message from an earlier postback does not
        // reappear; a handler that reports success makes it visible again afterwards.
        Msg.Visible = false;        
        if (!IsPostBack)
        {
            //管理员权限：添加
            if (!ManagerLogin.ValidateRole("D_FriendLink.aspx_a"))
            {
                // Without role _a, Save starts disabled; RowCommand enables it again once the add
                // or edit command is chosen.
                Save.Enabled = false;
            }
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
        // Only rows whose SiteLanguage matches ManageSiteInfo.SiteLanguage are listed, and the
        // DESC sort puts the highest FriendLinkId first.
        string filter = string.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage());
        DataTable dt = db.DataTable("FriendLinkId,Title,Type,Url,LogoPath", "FriendLink", filter, "FriendLinkId DESC");
        db.Close();
        //GridView
        FriendLinkList.DataSource = dt;
        // The whole table is bound each time, and the GridView uses PageIndex to pick the visible
        // rows.
        FriendLinkList.DataBind();
    }

    /// <summary>
    /// GridView 翻页事件
    /// </summary>
    protected void FriendLinkList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        //GridView
        FriendLinkList.PageIndex = e.NewPageIndex;
        // PageIndex must be set before Bind so that the rebinding shows the requested page.
        Bind();
    }
    /// <summary>
    /// RowCancelingEdit事件
    /// </summary>
    protected void FriendLinkList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }
    /// <summary>
    /// RowDeleting事件
    /// </summary>
    protected void FriendLinkList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        //删除友情链接
        int rowIndex = e.RowIndex;
        // The row's first data key value is taken as the FriendLinkId to delete.
        string id = FriendLinkList.DataKeys[rowIndex].Values[0].ToString();
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        db.Delete("friendLink", string.Format("FriendLinkId={0}", id));
        db.Close();

        //重绑
        Bind();

        //信息
        Msg.Text = "友情链接删除成功！";
        Msg.Visible = true;
        // MsgUpdatePanel is updated explicitly so that the message appears after a partial
        // postback.
        MsgUpdatePanel.Update();
    }

    /// <summary>
    /// RowEditing事件
    /// </summary>
    protected void FriendLinkList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    /// <summary>
    /// RowUpdating事件
    /// </summary>
    protected void FriendLinkList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }

    /// <summary>
    /// GridView行控件数据绑定时触发的事件
    /// </summary>
    protected void FriendLinkList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // DelBt tells data rows apart from header, footer and pager rows, where FindControl gives
        // null; AddBt and EditBt are then taken from the same row.
        Button AddBt = (Button)e.Row.FindControl("AddBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");

        if (DelBt != null)
        {
            // Each button follows its own role, _a for add, _b for edit and _c for delete, checked
            // again for every data row.
            if (!ManagerLogin.ValidateRole("D_FriendLink.aspx_a"))
            {
                AddBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_FriendLink.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_FriendLink.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
    }

    /// <summary>
    /// 保存链接
    /// </summary>
    protected void Save_Click(object sender, EventArgs e)
    {
        // IsValid includes the result of CustomValidator1_ServerValidate below.
        if (IsValid)
        {
            // SaveType holds the mode written by RowCommand: 添加 inserts, and any other text is
            // treated as an edit.
            string saveType = SaveType.Text.Trim();
            string[,] fields;
            //添加
            if (saveType == "添加")
            {
                string filePath = PicLogo.Value;
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // Each field row holds the column name, the value, the SQL type name and a size;
                // the bit and int columns carry size 0.
                fields = new string[6, 4] { { "Title", FriendLinkTitle.Text, "NVarChar", "32" }, { "Type", TypeList.SelectedValue, "bit", "0" }, 
                { "Url", Url.Text, "NVarChar", "100" }, 
                { "friendLinkDescribe", friendLinkDescribe.Text, "NVarChar", "100" }, 
                { "LogoPath", filePath, "NVarChar", "100" }, 
                { "SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}};
                db.Insert("FriendLink", fields);
                db.Close();
                //信息提示
                Msg.Text = "友情链接添加成功！";
                Msg.Visible = true;

                // After an insert the text inputs go back to the state that the addFriendLink
                // command sets up.
                Url.Text = "http://";
                FriendLinkTitle.Text = "";
                friendLinkDescribe.Text = "";
                //重绑
                Bind();
            }
            //编辑
            else
            {
                // When PicLogo holds 无, the LogoPath saved below is whatever PicLogoHyperLink
                // already holds from RowCommand.
                if (PicLogo.Value.Trim() != "无")
                {
                    PicLogoHyperLink.NavigateUrl = PicLogo.Value;
                }
                int editId;
                // If EditId does not parse, editId stays 0 and the filter becomes FriendLinkId =0.
                int.TryParse(EditId.Value, out editId);
                DbFactory dbFactory=new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                fields = new string[6, 4] { { "Title", FriendLinkTitle.Text, "NVarChar", "32" }, { "Type", TypeList.SelectedValue, "bit", "0" }, 
                { "Url", Url.Text, "NVarChar", "100" }, 
                { "friendLinkDescribe", friendLinkDescribe.Text, "NVarChar", "100" }, 
                { "LogoPath", PicLogoHyperLink.NavigateUrl, "NVarChar", "100" }, 
                { "SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}};
                // SiteLanguage is written on update as well, so an edited link takes on the
                // current site language.
                db.Update("FriendLink", fields, string.Format("FriendLinkId ={0}", editId));
                db.Close();
                //信息提示
                Msg.Text = "链接更新成功！";
                Msg.Visible = true;          
          
                //重绑
                Bind();
            }
            //局部刷新
            MsgUpdatePanel.Update();
            // Both panels are refreshed, one for the message and one for the rebuilt list.
            FriendLinkListUpdatePanel.Update();
        }
    }

    protected void FriendLinkList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string command = e.CommandName;
        string param = e.CommandArgument.ToString();
        switch (command)
        {
            //添加
            case "addFriendLink":
                SaveType.Text = "添加";
                Save.Text = "添加链接";
                // Enabling Save here overrides the disabling in Page_Load; the row buttons
                // themselves were gated in RowDataBound.
                Save.Enabled = true;
                //恢复输入框的内容
                Url.Text = "http://";
                FriendLinkTitle.Text = "";
                friendLinkDescribe.Text = "";
                //恢复图片状态
                PicLogo.Value = "";
                PicLogoEditSpan.Visible = false;
                PicLogoHyperLink.Visible = false;
                // The logo validator runs only when adding; in edit mode it is switched off so the
                // existing logo can be kept.
                PicLogoCustomValidator.Enabled = true;
                break;
            //编辑
            case "editFriendLink":
                SaveType.Text = "编辑";
                Save.Text = "编辑链接";
                Save.Enabled = true;
                //图片状态
                PicLogoEditSpan.Visible = true;
                PicLogoHyperLink.Visible = true;
                PicLogoCustomValidator.Enabled = false;
                // EditId is stored before the parse, so Save_Click sees this argument even when
                // parsing fails and the form is left unfilled.
                EditId.Value = param;
                int id;
                if (!int.TryParse(param, out id))
                {
                    break;
                }
                //读取数据并呈现
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // The filter selects a single id, and an empty order string is passed.
                DataRow dr = db.TopRow("Title,FriendLinkId,Type,friendLinkDescribe,Url,LogoPath", "friendLink",
                    string.Format("friendLinkId={0}", id), "");
                db.Close();

                FriendLinkTitle.Text = (string)dr["Title"];
                // The Type value is lower-cased to match the TypeList values, such as "false",
                // which CustomValidator1_ServerValidate compares against.
                TypeList.SelectedValue = ((string)dr["type"]).ToLower();
                Url.Text = (string)dr["Url"];
                friendLinkDescribe.Text = (string)dr["friendLinkDescribe"];
                PicLogoHyperLink.NavigateUrl = (string)dr["LogoPath"];
                break;

        }
        // The form panel is redrawn for every command, including an edit whose id did not parse.
        FriendLinkSaveUpdatePanel.Update();
    }

   protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {        
        //当且为文字类型并且标题为空时为验证错误
        if (TypeList.SelectedValue.ToLower() == "false"&FriendLinkTitle.Text=="")
        {
            args.IsValid = false;
        }
        else
        {
              args.IsValid = true;
        }
    }


    protected void FriendLinkSaveUpdatePanel_Init(object sender, EventArgs e)
    {
        string Check_Script = @"radioFriendLinkLoad();";
        // The script is registered when the panel initialises, under a fixed key that stops it
        // being added twice in one response.
        ScriptManager.RegisterStartupScript(Page, typeof(Page), "radioFriendLinkLoad", Check_Script, true);    
    }

}
