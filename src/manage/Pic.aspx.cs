/*
 * Admin page for the picture-and-text entries of the menu whose id ManageSiteInfo.GetMenuId
 * returns. Entries are listed in a grid with class and keyword search, and one shared form adds or
 * edits them. Bind is the single refresh path: it makes sure the menu has a PicClass, fills both
 * class drop-downs, reloads the grid, and every action calls it afterwards. PicList_RowCommand
 * sets the form's mode in SaveType ("添加" for add, anything else for edit) and the target id in
 * EditId, which Save_Click reads. Permission codes are "2_<classId>_" plus "c" to add, "a" to edit
 * and "b" to delete, and UpdatePanels are refreshed explicitly after changes.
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

/// <summary> 
/// Pic 的摘要说明
/// </summary>
public class manage_Pic : System.Web.UI.Page
{
    protected Label Msg;
    protected UpdatePanel MsgUpdatePanel;
    protected Label SearchMenuName;
    protected DropDownList SearchClassList;
    protected TextBox SearchKey;
    /// <summary>
    /// "1" makes Bind filter the grid by the search class and keyword, and any other value lists
    /// the whole menu. Search_Click sets it, and add, edit and save reset it to "0".
    /// </summary>
    protected HiddenField IsSearch;
    protected Button SearchBt;
    protected GridView PicList;
    protected UpdatePanel PicListUpdatePanel;
    protected Label MenuName;
    /// <summary>
    /// Holds the form mode text. Save_Click branches on whether it equals "添加".
    /// </summary>
    protected Literal SaveType;
    protected HiddenField EditId;
    protected DropDownList PicClassList;
    protected TextBox PicTitle;
    protected RequiredFieldValidator PicTitleRequired;
    protected HyperLink PicSmallHyperLink;
    protected HtmlGenericControl PicSmallEditSpan;
    /// <summary>
    /// The small image path posted with the form, with "无" meaning no image chosen. PicBig follows
    /// the same rule for the large image.
    /// </summary>
    protected HiddenField PicSmall;
    protected CustomValidator PicSmallCustomValidator;
    protected HyperLink PicBigHyperLink;
    protected HtmlGenericControl PicBigEditSpan;
    protected HiddenField PicBig;
    protected CustomValidator PicBigCustomValidator;
    protected TextBox AddTime;
    protected RequiredFieldValidator AddTimeRequired;
    protected CustomValidator AddTimeCustomValidator;
    protected TextBox PicShortContent;
    protected FredCK.FCKeditorV2.FCKeditor PicContent;
    protected Button Save;
    protected UpdatePanel PicSaveUpdatePanel;

    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // The message is hidden on every request, and handlers that report something make it
        // visible again.
        Msg.Visible = false;

        if (!this.IsPostBack)
        {
            // Only the first load binds. Postbacks keep view state until a handler calls Bind.
            this.Bind();
        }


    }
    /// <summary>
    /// 绑定
    /// </summary>
    protected void Bind()
    {
        //从cookie中得到菜单id
        string menuId = ManageSiteInfo.GetMenuId();
        int menuIdValue;
        // A missing or non-numeric menu id leaves 0, so the queries then filter on MenuId=0.
        int.TryParse(menuId, out menuIdValue);
        //从数据库获取当前菜单的信息
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();

        try
        {
            DataRow menuRow = db.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", menuIdValue), "");

            //检查图文分类是否存在
            int count = db.Scalar("count(PicClassId)", "PicClass", string.Format("MenuId={0}", menuIdValue));
            // A menu with no classes gets one root class named after the menu, using its FileName,
            // so the class drop-downs always have an entry.
            if (count < 1)
            {
                //添加图文分类
                string[,] classValues = {
                                           {"ClassName", (string) menuRow["MenuName"], "NVarChar", "0"}
                                           ,{"FileName", (string) menuRow["FileName"], "NVarChar", "32"}
                                           ,{"MenuId", menuId, "int", "0" }
                                           ,{"SiteLanguage", ManageSiteInfo.SiteLanguage(), "int", "0" }
                                       };
                db.Insert("PicClass", classValues);
            }
            //绑定类别
            DataTable classTable = db.DataTable("ClassName,ParentId,PicClassId", "PicClass", string.Format("MenuId={0}", menuIdValue), "OrderId ASC");
            // ClassNameText is added before Clone so the empty copy has it too.
            // Function.PopulateTable then fills the copy from classTable starting at parent 0, and
            // the copy feeds both drop-downs.
            classTable.Columns.Add("ClassNameText");
            DataTable classTableTemp = classTable.Clone();
            PelsaVio.Web.Function.PopulateTable(classTable, classTableTemp, "ClassName", "PicClassId", "ParentId", 0, 0);

            PicClassList.DataSource = classTableTemp;
            PicClassList.DataTextField = "ClassNameText";
            PicClassList.DataValueField = "PicClassId";
            PicClassList.DataBind();

            // The default add time is now in the current culture's format, which
            // AddTimeCustomValidator later parses back.
            AddTime.Text = DateTime.Now.ToString();

            string fileName = (string)menuRow["FileName"];
            string menuName = (string)menuRow["MenuName"];
            MenuName.Text = menuName;
            SearchMenuName.Text = menuName;

            //绑定图文列表
            string searchSql;
            if (IsSearch.Value == "1")
            {

                string searchClassId;
                string searchClassIdList;
                // SearchClassList is read before it is rebound at the end of Bind, so this is
                // still the value posted by the search.
                searchClassId = SearchClassList.SelectedValue.ToString();
                // The filter covers the id list that Function.ChildIdList derives from classTable
                // for the selected class through the PicClassId and ParentId columns.
                searchClassIdList = PelsaVio.Web.Function.ChildIdList(classTable, "PicClassId", "ParentId", searchClassId, true);
                searchSql = string.Format("MenuId={0} AND PicClassId IN({1})", menuIdValue, searchClassIdList);

                //搜索关键字
                string searchKey = SearchKey.Text;
                if (searchKey != "" && searchKey != null)
                {
                    // Single quotes in the keyword are doubled before it is put into the LIKE
                    // patterns, which match either the title or the body.
                    searchSql = string.Format("{0} AND (Title LIKE '%{1}%' OR PicContent LIKE '%{1}%')", searchSql, searchKey.Replace("'", "''"));
                }

            }
            else
            {
                searchSql = string.Format("MenuId={0}", menuIdValue);
            }
            // Rows are grouped by class, then ordered by OrderId, with the newest first among
            // equal orders.
            DataTable picListTable = db.DataTable("ClassName,PicClassId,PicId,Title,PicPathSmall,PicPathBig,AddTime", "PicList", searchSql, "PicClassId ASC,OrderId ASC,AddTime DESC");

            PicList.DataSource = picListTable;
            PicList.DataBind();

            SearchClassList.DataSource = classTableTemp;
            SearchClassList.DataTextField = "ClassNameText";
            SearchClassList.DataValueField = "PicClassId";
            SearchClassList.DataBind();
        }
        finally
        {
            db.Close();
        }

    }

    /// <summary>
    /// Valid only when the AddTime text parses as a date under the current culture, so bad input is
    /// caught before it reaches the DateTime field.
    /// </summary>
    protected void AddTimeCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            System.Convert.ToDateTime(AddTime.Text);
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
            // "添加" comes from the addPic command, and any other SaveType text takes the edit path.
            if (saveType == "添加")
            {
                //验证权限
                if (!ManagerLogin.ValidateRole(string.Format("2_{0}_c", PicClassList.SelectedValue)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                string menuId = ManageSiteInfo.GetMenuId();
                // Without a menu id the manager is signed out and nothing is saved.
                if (menuId == null)
                {
                    ManagerLogin.Out();
                    return;
                }

                // The posted paths go through the hyperlinks, so the links point at the new images
                // and the same values are stored.
                PicSmallHyperLink.NavigateUrl = PicSmall.Value;
                PicBigHyperLink.NavigateUrl = PicBig.Value;

                //得到数据库对象
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                //插入图文          
                string[,] values ={
                                  {"PicPathSmall", PicSmallHyperLink.NavigateUrl, "NvarChar", "0" }
                                  ,{"PicPathBig", PicBigHyperLink.NavigateUrl, "NVarChar", "0" }
                                  ,{"PicClassId", PicClassList.SelectedValue.ToString(), "int", "0" }
                                  ,{"Title", PicTitle.Text, "NVarChar", "0" }
                                  ,{"PicShortContent", PicShortContent.Text, "NVarChar", "0" }
                                  ,{"PicContent", PicContent.Value.ToString(), "NText", "0" }
                                  ,{"MenuId", menuId, "int", "0" }
                                  ,{"AddTime", AddTime.Text, "DateTime", "0" }
                                  ,{"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                  
                              };

                db.Insert("Pic", values);

                db.Close();
                Msg.Text = "图文添加成功！";
                Msg.Visible = true;
                //清空表单
                PicTitle.Text = "";
                PicShortContent.Text = "";
                PicContent.Value = "";
                // The form is reset for another add, with "无" as the no-image value. IsSearch goes
                // back to "0" so Bind shows the whole menu.
                PicSmall.Value = "无";
                PicBig.Value = "无";
                AddTime.Text = DateTime.Now.ToString();
                IsSearch.Value = "0";
                this.Bind();


            }
            else
            {
                //验证权限（所选分类及图文原有的分类）
                int editId;
                // The id comes from the hidden field set by editPic, and it is 0 when that value
                // does not parse.
                int.TryParse(EditId.Value, out editId);
                IDb classDb = new DbFactory().DriverDb();
                classDb.Open();
                // The entry's stored class is read so that editing needs the "a" right on both the
                // old and the new class. Moving an entry from class 3 to class 4 needs both
                // "2_3_a" and "2_4_a".
                int editClassId = classDb.Scalar("PicClassId", "Pic", string.Format("PicId={0}", editId));
                classDb.Close();
                if (!ManagerLogin.ValidateRole(string.Format("2_{0}_a", PicClassList.SelectedValue)) || !ManagerLogin.ValidateRole(string.Format("2_{0}_a", editClassId)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }

                // "无" means no new upload, so the hyperlink keeps the stored path that editPic
                // placed in it. That path is written back unchanged.
                if (PicSmall.Value.Trim() != "无")
                {
                    PicSmallHyperLink.NavigateUrl = PicSmall.Value;
                }
                if (PicBig.Value.Trim() != "无")
                {
                    PicBigHyperLink.NavigateUrl = PicBig.Value;
                }
                //得到数据库对象
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // The selection and the time are saved here because Bind rebinds PicClassList and
                // resets AddTime to now. They are restored after it.
                string classId = PicClassList.SelectedValue;
                string addTime = AddTime.Text.ToString();
                //编辑
                //修改图文
                string[,] values ={
                                  {"PicPathSmall", PicSmallHyperLink.NavigateUrl, "NvarChar", "0" }
                                  ,{"PicPathBig", PicBigHyperLink.NavigateUrl, "NVarChar", "0" }
                                  ,{"Title", PicTitle.Text.ToString(), "NVarChar", "0" }
                                  ,{"PicShortContent", PicShortContent.Text.ToString(), "NVarChar", "0" }
                                  ,{"AddTime", addTime, "DateTime", "0" }
                                  ,{"PicClassId", PicClassList.SelectedValue.ToString(), "int", "0" }
                                  ,{"PicContent", PicContent.Value, "NText", "0" }
                                  
                              };

                // MenuId and SiteLanguage are not in the update list, so the entry keeps its menu
                // and language.
                db.Update("Pic", values, string.Format("PicId ={0}", editId));

                //释放该表
                db.Close();

                Msg.Text = "图文更新成功！";
                Msg.Visible = true;

                IsSearch.Value = "0";
                //重新绑定数据
                this.Bind();
                PicClassList.SelectedValue = classId;
                AddTime.Text = addTime;

            }
            //更新信息
            MsgUpdatePanel.Update();
            // The message and grid panels are refreshed so the result shows inside the partial
            // update.
            PicListUpdatePanel.Update();
        }
    }
    protected void PicList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging re-queries through Bind, and the current IsSearch value keeps or drops the
        // filter.
        PicList.PageIndex = e.NewPageIndex;
        this.Bind();
    }

    protected void PicList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }
    protected void PicList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowIndex = e.RowIndex;
        // DataKeys Values[0] is the PicId and Values[1] the PicClassId. Deleting needs the "b"
        // right on the entry's class.
        if (!ManagerLogin.ValidateRole(string.Format("2_{0}_b", PicList.DataKeys[rowIndex].Values[1])))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string picId = PicList.DataKeys[rowIndex].Values[0].ToString();
        //得到数据库对象
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        //删除图文
        db.Delete("Pic", string.Format("PicId={0}", picId));
        db.Close();
        this.Bind();
        Msg.Text = "图文删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
    }
    protected void PicList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    protected void PicList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }
    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        this.Bind();
    }
    protected void PicList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        // DataItemIndex counts across all pages, while DataKeys covers only the shown page. On
        // page 2 with a page size of 10, item 13 maps to key 3. Header and footer rows have
        // DataItemIndex -1 and give a negative index.
        int rowIndex = e.Row.DataItemIndex - PicList.PageIndex * PicList.PageSize;
        if (rowIndex < 0)
        {
            return;
        }
        string classId = PicList.DataKeys[rowIndex].Values[1].ToString();


        Button delBt = (Button)e.Row.FindControl("DelBt");
        Button editBt = (Button)e.Row.FindControl("EditBt");


        // Only rows holding a DelBt are checked. Each button is disabled when its own right fails.
        if (delBt != null)
        {
            //删除权限
            if (!ManagerLogin.ValidateRole(string.Format("2_{0}_b", classId)))
            {

                delBt.Enabled = false;
            }

            //编辑权限
            if (!ManagerLogin.ValidateRole(string.Format("2_{0}_a", classId)))
            {

                editBt.Enabled = false;
            }

        }

    }
    protected void PicList_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        string cmdName = e.CommandName;
        string cmdArgs = e.CommandArgument.ToString();
        switch (cmdName)
        {

            // Add mode clears the form, hides the old image links and enables both image
            // validators, so new images must be given.
            case "addPic":
                SaveType.Text = "添加";
                Save.Text = "添加图文";
                PicTitle.Text = "";
                PicShortContent.Text = "";
                PicContent.Value = "";
                PicSmall.Value = "无";
                PicBig.Value = "无";
                PicSmallEditSpan.Visible = false;
                PicBigEditSpan.Visible = false;
                PicSmallHyperLink.Visible = false;
                PicBigHyperLink.Visible = false;

                PicSmallCustomValidator.Enabled = true;
                PicBigCustomValidator.Enabled = true;
                break;

            // Edit mode turns the image validators off because the stored paths are kept unless
            // new ones are posted. The command argument becomes EditId for Save_Click.
            case "editPic":
                SaveType.Text = "编辑";
                Save.Text = "编辑图文";
                PicSmallEditSpan.Visible = true;
                PicBigEditSpan.Visible = true;
                PicSmallHyperLink.Visible = true;
                PicBigHyperLink.Visible = true;
                PicSmallCustomValidator.Enabled = false;
                PicBigCustomValidator.Enabled = false;

                EditId.Value = cmdArgs;
                //得到数据库对象
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // 取得图文的数据库值
                int picId;
                int.TryParse(cmdArgs, out picId);
                DataRow valueRow = db.TopRow("Title,PicClassId,PicId,PicContent,PicShortContent,PicPathSmall,PicPathBig,AddTime", "Pic", string.Format("PicId={0}", picId), "");
                db.Close();
                PicTitle.Text = (string)valueRow["Title"];
                PicShortContent.Text = (string)valueRow["PicShortContent"];
                PicContent.Value = (string)valueRow["PicContent"];
                AddTime.Text = (string)valueRow["AddTime"];
                // The stored class id must match an item that Bind put into PicClassList.
                PicClassList.SelectedValue = (string)valueRow["PicClassId"];
                PicBigHyperLink.NavigateUrl = (string)valueRow["PicPathBig"];
                PicSmallHyperLink.NavigateUrl = (string)valueRow["PicPathSmall"];
                // The hidden fields start with the stored paths, not "无", so saving without an
                // upload keeps the current images.
                PicSmall.Value = (string)valueRow["PicPathSmall"];
                PicBig.Value = (string)valueRow["PicPathBig"];

                break;

        }
        // Only the form panel is refreshed, because only the form changes here.
        this.PicSaveUpdatePanel.Update();
    }
}
