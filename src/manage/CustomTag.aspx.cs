/*
 * Admin page that lists, adds, edits and deletes custom tags for the site language being managed.
 * Bind fills the GridView, filtered by keyword only while the hidden IsSearch field is "1". Row
 * commands prepare the shared form for adding or editing. Save_Click inserts or updates depending
 * on the SaveType text, and RowDeleting removes a row by its data key. Every change rebinds the
 * grid and refreshes the UpdatePanels. Permission codes ending in _a, _b and _c gate the add, edit
 * and delete buttons respectively.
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

public partial class manage_CustomTag :System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Msg is hidden at the start of every request, so a message shows only on the request
        // whose handler turned it on.
        Msg.Visible = false;        
        if (!IsPostBack)
        {
            //管理员权限：添加
            if (!ManagerLogin.ValidateRole("D_CustomTag.aspx_a"))
            {
                // Without add permission the form starts disabled. The add and edit commands in
                // CustomTagList_RowCommand set it enabled again.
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
        string filter;
        db.Open();        
        //搜索
        if (IsSearch.Value == "1")
        {
            filter =string.Format("SiteLanguage={0} ",ManageSiteInfo.SiteLanguage());
            //获取搜索关键字
            string key = CustomTagNameKey.Text;
            if (!(key == ""||key==null))
            {
                // Doubling quotes keeps the key inside the LIKE string literal. For example,
                // O'Neil becomes O''Neil.
                key = key.Replace("'", "''");
                // For example, with key "abc" the filter becomes "SiteLanguage=<n>  AND
                // (CustomTagName LIKE '%abc%' OR CustomTagContent LIKE '%abc%')".
                filter = string.Format("{0} AND (CustomTagName LIKE '%{1}%' OR CustomTagContent LIKE '%{1}%')",filter,key);
            }
        }
        else
        {
            filter = string.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage());
        }       
        // Newest tags appear first because rows are ordered by descending id.
        DataTable dt = db.DataTable("CustomTagId,CustomTagName", "CustomTag", filter, "CustomTagId DESC");
        db.Close();
        //GridView
        CustomTagList.DataSource = dt;
        CustomTagList.DataBind();
    }

    /// <summary>
    /// GridView 翻页事件
    /// </summary>
    protected void CustomTagList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        //GridView
        CustomTagList.PageIndex = e.NewPageIndex;
        Bind();
    }
    /// <summary>
    /// RowCancelingEdit事件
    /// </summary>
    protected void CustomTagList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }
    /// <summary>
    /// RowDeleting事件
    /// </summary>
    protected void CustomTagList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        //删除标签
        int rowIndex = e.RowIndex;
        // The first value in the row's data keys is used as the tag id in the delete filter.
        string id = CustomTagList.DataKeys[rowIndex].Values[0].ToString();
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        db.Delete("CustomTag", string.Format("CustomTagId={0}", id));
        db.Close();

        //重绑
        Bind();

        //信息
        Msg.Text = "自定义标签删除成功！";
        Msg.Visible = true;
        // Update refreshes the message panel's content during the partial postback.
        MsgUpdatePanel.Update();
    }
    /// <summary>
    /// RowEditing事件
    /// </summary>
    protected void CustomTagList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    /// <summary>
    /// RowUpdating事件
    /// </summary>
    protected void CustomTagList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }

    /// <summary>
    /// 标签查询搜索
    /// </summary>
    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }
    /// <summary>
    /// GridView行控件数据绑定时触发的事件
    /// </summary>
    protected void CustomTagList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        Button AddBt = (Button)e.Row.FindControl("AddBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");

        // Only rows that contain DelBt are treated as data rows, which skips the header and
        // footer. Each button is then disabled when its permission code is missing.
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole("D_CustomTag.aspx_a"))
            {
                AddBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_CustomTag.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_CustomTag.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
    }

    /// <summary>
    /// 保存标签
    /// </summary>
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            // The SaveType label is set by CustomTagList_RowCommand. "添加" selects insert; any
            // other text selects update.
            string saveType = SaveType.Text.Trim();
            //添加
            if (saveType == "添加")
            {
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();                
                // Each row holds a column name, a value, a type name and a size. SiteLanguage ties
                // the new tag to the language being managed.
                string[,] fields = new string[4, 4] 
                { 
                    { "CustomTagName", CustomTagName.Text, "NVarChar", "0" }, 
                    { "CustomTagContent", CustomTagContent.Value.ToString(), "NText", "0" }, 
                    { "CustomTagRemark", CustomTagRemark.Text, "NVarChar", "0" }, 
                    { "SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                };
                db.Insert("customTag", fields);
                db.Close();
                //信息提示
                Msg.Text = "自定义标签添加成功！";        
                Msg.Visible = true;

                CustomTagName.Text = "";
                CustomTagContent.Value = "";
                CustomTagRemark.Text = "";
                //重绑
                Bind();
            }
            //编辑
            else
            {
                int editId;
                // TryParse leaves editId at 0 when EditId is not numeric, so the update then
                // targets CustomTagId=0.
                int.TryParse(EditId.Value, out editId);
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                string[,] fields = new string[3, 4] 
                { 
                    { "CustomTagName", CustomTagName.Text.ToString(), "NVarChar", "0" }, 
                    { "CustomTagRemark",CustomTagRemark.Text.ToString(), "NVarChar", "0" },
                    { "CustomTagContent", CustomTagContent.Value.ToString(), "NText", "0" } 
                 };
                // SiteLanguage is not in the update set, so an edited tag keeps its language.
                db.Update("CustomTag", fields, string.Format("CustomTagId ={0}", editId));
                db.Close();
                //信息提示
                Msg.Text = "自定义标签更新成功！";
                Msg.Visible = true;          
                //重绑
                Bind();
            }
            //局部刷新
            MsgUpdatePanel.Update();
            CustomTagListUpdatePanel.Update();
        }
    }

    protected void CustomTagList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string command = e.CommandName;
        // For editCustomTag, the argument carries the tag id.
        string param = e.CommandArgument.ToString();
        switch (command)
        {
            //添加
            case "addCustomTag":
                SaveType.Text = "添加";
                Save.Text = "添加标签";
                Save.Enabled = true;
                //恢复输入框的内容
                CustomTagName.Text = "";
                CustomTagContent.Value = "";
                CustomTagRemark.Text = "";
                break;
            //编辑
            case "editCustomTag":
                SaveType.Text = "编辑";
                Save.Text = "编辑标签";
                Save.Enabled = true;
                // EditId is stored before parsing, and Save_Click reads this same value back.
                EditId.Value = param;
                int id;
                // A non-numeric argument stops before the read. The form is left in edit mode with
                // whatever field values it already held.
                if (!int.TryParse(param, out id))
                {
                    break;
                }
                //读取数据并呈现
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                DataRow dr = db.TopRow("CustomTagName,CustomTagId,CustomTagContent,CustomTagRemark", "CustomTag",
                    string.Format("CustomTagId={0}", id), "");
                db.Close();

                CustomTagName.Text = (string)dr["CustomTagName"];
                CustomTagContent.Value = (string)dr["CustomTagContent"];
                CustomTagRemark.Text = (string)dr["CustomTagRemark"];
                break;    
        }
        // The form panel is refreshed for every command, including unrecognised ones.
        CustomTagSaveUpdatePanel.Update();
    }
}
