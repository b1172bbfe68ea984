/*
 * Runs the article management page for the current menu. Bind loads the menu row, makes sure the
 * menu has at least one article class, and fills both class lists. It also loads the article grid,
 * filtered when the hidden IsSearch field is "1". Save_Click inserts or updates an article
 * depending on the SaveType literal, which RowCommand sets when a grid command asks to add or
 * edit, and RowDeleting removes rows. Each write first checks a role string of the form
 * 1_{classId}_{letter} through ManagerLogin.ValidateRole, and each successful change ends by
 * calling Bind again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FredCK.FCKeditorV2;
using PelsaVio.Data;
using PelsaVio.Web;

public class manage_Article : System.Web.UI.Page
{
    protected Label Msg;
    protected UpdatePanel MsgUpdatePanel;
    protected Label SearchMenuName;
    protected DropDownList SearchClassList;
    protected TextBox SearchKey;
    protected HiddenField IsSearch;
    protected Button SearchBt;
    protected GridView ArticleList;
    protected UpdatePanel ArticleListUpdatePanel;
    protected Label MenuName;
    protected Literal SaveType;
    protected HiddenField EditId;
    protected DropDownList ArticleClassList;
    protected TextBox ArticleTitle;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox Author;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox AddTime;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected CustomValidator CustomValidator1;
    protected FCKeditor ArticleContent;
    protected Button Save;
    protected UpdatePanel ArticleSaveUpdatePanel;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The message is hidden and its style reset on every request, so text or an error style
        // from an earlier postback doesn't linger; handlers turn it back on when they have
        // something to report.
        Msg.Visible = false;
        Msg.CssClass = "msg";
        // Only the first load binds here; postback handlers call Bind themselves after changing
        // state.
        if (!IsPostBack)
        {
            //绑定文章类别
            Bind();
        }
    }
    /// <summary>
    /// Rebinds both class lists and the grid from the database, and also resets Author and AddTime
    /// on every call, so callers that must keep form values restore them afterwards, as the edit
    /// branch of Save_Click does.
    /// </summary>
    protected void Bind()
    {
        string MenuId = ManageSiteInfo.GetMenuId();
        DbFactory df = new DbFactory();
        IDb d = df.DriverDb();
        d.Open();
        // The menu row supplies the name used for the default class and for both page headings.
        DataRow dr = d.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", MenuId), "");

        //如果此模块不存在文章分类表中，则添加
        int num = d.Scalar("count(ArticleClassId)", "ArticleClass", string.Format("MenuId={0}", MenuId));
        // A menu with no article classes gets one created, named and filed after the menu itself,
        // so the class lists always have at least one entry.
        if (num < 1)
        {

            string[,] para = new string[,]
            {
            {"ClassName",(string)dr["MenuName"],"NVarChar","0"},
            {"FileName",(string)dr["FileName"],"NVarChar","32"},
            {"MenuId",MenuId,"int","0"},
            {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
            };
            d.Insert("ArticleClass", para);
        }
        DataTable ClassTable = d.DataTable("ClassName,ParentId,ArticleClassId", "ArticleClass", string.Format("MenuId={0}", MenuId), "OrderId ASC");
        // The column is added before Clone so newClassTable has it too; PopulateTable fills
        // newClassTable from the flat ClassTable using the ParentId links, starting at parent 0,
        // and the lists display its ClassNameText column.
        ClassTable.Columns.Add("ClassNameText");
        DataTable newClassTable = ClassTable.Clone();
        Function.PopulateTable(ClassTable, newClassTable, "ClassName", "ArticleClassId", "ParentId", 0, 0);
        ArticleClassList.DataSource = newClassTable;
        ArticleClassList.DataTextField = "ClassNameText";
        ArticleClassList.DataValueField = "ArticleClassId";
        ArticleClassList.DataBind();

        if (Session["penName"] != null)
        {
            Author.Text = (string)Session["penName"];
        }
        // Default time for a new article; it is overwritten on every Bind.
        AddTime.Text = DateTime.Now.ToString();



        //菜单名称
        string menuName = (string)dr["MenuName"];
        //搜索菜单名称
        MenuName.Text = menuName;
        SearchMenuName.Text = menuName;



        //绑定文章记录
        string sql;
        // IsSearch lives in a hidden field, so an active filter survives paging and other
        // postbacks until Save_Click sets it back to "0".
        if (IsSearch.Value == "1")//搜索标识
        {
            //搜索分类
            string classId = SearchClassList.SelectedValue.ToString();
            // Expands the chosen class into an id list built from ClassTable's ParentId links, so
            // a search on a parent class can also match articles filed under its subclasses.
            string classIdChildList = Function.ChildIdList(ClassTable, "ArticleClassId", "ParentId", classId, true);
            sql = string.Format("MenuId={0} AND ArticleClassId IN({1})", MenuId, classIdChildList);
            //搜索文本
            string searchText = SearchKey.Text;
            if (searchText != "" && searchText != null)
            {
                // Single quotes are doubled so they stay inside the SQL literal; for example it's
                // becomes it''s.
                sql = string.Format("{0} AND (Title LIKE '%{1}%' OR ArticleContent LIKE '%{1}%')", sql, searchText.Replace("'", "''"));
            }
        }
        else//搜索标识为假
        {
            sql = string.Format("MenuId={0}", MenuId);
        }
        DataTable dt = d.DataTable("ClassName,ArticleClassId,ArticleId,Title,Author,AddTime", "ArticleList", sql, "AddTime DESC");
        d.Close();
        ArticleList.DataSource = dt;
        ArticleList.DataBind();
        // The search class list is bound only on first load, so the class the user picked is kept
        // across postbacks instead of being reset.
        if (!IsPostBack)
        {
            //搜索类别列表
            SearchClassList.DataSource = newClassTable;
            SearchClassList.DataTextField = "ClassNameText";
            SearchClassList.DataValueField = "ArticleClassId";
            SearchClassList.DataBind();
        }
    }
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            // The literal reads "添加" after an addArticle command; any other text is handled as an
            // edit of the article whose id is in EditId.
            string saveType = this.SaveType.Text.Trim();
            if (saveType == "添加")
            {
                //判断用户是否有添加权限
                if (!ManagerLogin.ValidateRole(string.Format("1_{0}_c", ArticleClassList.SelectedValue)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }
                DbFactory df = new DbFactory();
                IDb d = df.DriverDb();
                d.Open();
                string[,] para = new string[,]
                    {
                        {"ArticleClassId",ArticleClassList.SelectedValue.ToString(),"int","0"},
                        {"Title",ArticleTitle.Text,"NVarChar","0"},
                        {"Author",Author.Text,"NVarChar","32"},
                        {"ArticleContent",ArticleContent.Value.ToString(),"NText","0"},
                        {"MenuId",ManageSiteInfo.GetMenuId(),"int","0"},
                        {"AddTime",AddTime.Text,"DateTime","0"},
                        {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                    };
                d.Insert("Article", para);
                d.Close();
                Msg.Text = "文章添加成功！";
                Msg.Visible = true;
                //添加记录后清空表单

                ArticleTitle.Text = "";
                ArticleContent.Value = "";
                AddTime.Text = DateTime.Now.ToString();
                //刷新显示记录表
                IsSearch.Value = "0";
                // The search flag is cleared so the refreshed grid lists every article of the
                // menu, including the new one.
                Bind();
            }
            else
            {
                // Re-enabled first because a denied edit disables the button, and that state would
                // otherwise carry into this attempt.
                Save.Enabled = true;//按钮始终可用
                //判断管理有有编辑权限（按所选类别及文章原有的类别）
                int editId;
                // A missing or non-numeric EditId leaves editId at 0.
                int.TryParse(EditId.Value, out editId);
                IDb classDb = new DbFactory().DriverDb();
                classDb.Open();
                // The stored class is read before the update, and the edit right is required on
                // both it and the newly selected class, so an article can't be moved out of or
                // into a class the user can't edit.
                int editClassId = classDb.Scalar("ArticleClassId", "Article", string.Format("ArticleId={0}", editId));
                classDb.Close();
                if (!ManagerLogin.ValidateRole(string.Format("1_{0}_a", ArticleClassList.SelectedValue)) || !ManagerLogin.ValidateRole(string.Format("1_{0}_a", editClassId)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    Save.Enabled = false;
                    MsgUpdatePanel.Update();
                    return;
                }
                DbFactory df = new DbFactory();
                IDb d = df.DriverDb();
                d.Open();
                string time = AddTime.Text.ToString();
                string articleClass = ArticleClassList.SelectedValue;
                string[,] para = new string[,]
                {
                {"Title",ArticleTitle.Text.ToString(),"NVarChar","0"},
                {"Author",Author.Text.ToString(),"NVarChar","32"},
                {"AddTime",time,"DateTime","0"},
                {"ArticleClassId",ArticleClassList.SelectedValue.ToString(),"int","0"},
                {"ArticleContent",ArticleContent.Value,"NText","0"}
                };
                d.Update("Article", para, string.Format("ArticleId ={0}", editId));
                d.Close();
                Msg.Text = "文章更新成功！";
                Msg.Visible = true;
                //刷新文章列表
                IsSearch.Value = "0";
                Bind();
                //显示原有的类别和添加时间
                ArticleClassList.SelectedValue = articleClass;
                AddTime.Text = time;

            }
            // Both panels are refreshed so the result message and the updated list appear after
            // the partial postback.
            MsgUpdatePanel.Update();
            ArticleListUpdatePanel.Update();
        }
    }
    /// <summary>
    /// AddTime is accepted only if Convert.ToDateTime can parse it with the current culture; any
    /// exception marks it invalid, and IsValid in Save_Click then blocks the save.
    /// </summary>
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            DateTime t = Convert.ToDateTime(this.AddTime.Text);
            args.IsValid = true;
        }
        catch
        {
            args.IsValid = false;
        }
    }
    protected void ArticleList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid is rebound after the page change because its DataTable source isn't kept
        // between postbacks; IsSearch keeps any active filter applied.
        this.ArticleList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void ArticleList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }
    protected void ArticleList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowIndex = e.RowIndex;
        // DataKeys value 1 is the row's class id, used for the delete right; value 0 is the
        // article id deleted below.
        if (!ManagerLogin.ValidateRole(string.Format("1_{0}_b", this.ArticleList.DataKeys[rowIndex].Values[1])))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string keyValue = this.ArticleList.DataKeys[rowIndex].Values[0].ToString();
        DbFactory df = new DbFactory();
        IDb d = df.DriverDb();
        d.Open();
        d.Delete("article", string.Format("ArticleId={0}", keyValue));
        d.Close();
        // Rebinding refreshes the grid and resets the form's author and time fields.
        Bind();
        Msg.Text = "文章删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
    }
    protected void ArticleList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    protected void ArticleList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }
    //搜索
    protected void Search_Click(object sender, EventArgs e)
    {
        this.IsSearch.Value = "1";//设置搜索状态
        Bind();
    }
    /// <summary>
    /// 搜索行绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ArticleList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //防止页眉行，页脚行
        int c = e.Row.DataItemIndex - this.ArticleList.PageIndex * this.ArticleList.PageSize;
        // DataItemIndex counts across all pages while DataKeys holds only the current page, so the
        // page offset is subtracted; page index 2 with page size 10 turns item 23 into key 3.
        // Header and footer rows have DataItemIndex -1 and give a negative value, so they are
        // skipped.
        if (c < 0)
        { }
        else
        {
            string keyValue = this.ArticleList.DataKeys[c].Values[1].ToString();

            Button DelBt = (Button)e.Row.FindControl("DelBt");
            Button EditBt = (Button)e.Row.FindControl("EditBt");
            // Each row's buttons are disabled according to the user's delete and edit rights for
            // that row's class, matching the checks RowDeleting and Save_Click make.
            if (DelBt != null)
            {
                if (!ManagerLogin.ValidateRole(string.Format("1_{0}_b", keyValue)))
                {
                    DelBt.Enabled = false;

                }
                if (!ManagerLogin.ValidateRole(string.Format("1_{0}_a", keyValue)))
                {
                    EditBt.Enabled = false;
                }

            }

        }


    }
    protected void ArticleList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string Command = e.CommandName;
        // CommandArgument carries the article id for editArticle; addArticle ignores it.
        string keyValue = e.CommandArgument.ToString();
        switch (Command)
        {
            case "addArticle":
                // Adding clears only title and content; author, time and class keep the values
                // Bind set.
                SaveType.Text = "添加";
                Save.Text = "添加文章";
                ArticleTitle.Text = "";
                ArticleContent.Value = "";
                break;
            case "editArticle":
                SaveType.Text = "编辑";
                Save.Text = "编辑文章";
                // The id is kept in the page so the later Save_Click knows which article to
                // update.
                EditId.Value = keyValue;
                DbFactory df = new DbFactory();
                IDb d = df.DriverDb();
                d.Open();
                int articleId;
                // A non-numeric argument leaves articleId at 0.
                int.TryParse(keyValue, out articleId);
                DataRow dr = d.TopRow("Title,ArticleClassId,ArticleId,ArticleContent,Author,AddTime", "article", string.Format("articleId={0}", articleId), "");
                d.Close();
                ArticleTitle.Text = (string)dr["Title"];
                Author.Text = (string)dr["Author"];
                ArticleContent.Value = (string)dr["ArticleContent"];
                AddTime.Text = (string)dr["AddTime"];
                ArticleClassList.SelectedValue = (string)dr["ArticleClassId"];
                break;
        }
        // Refreshes the edit form panel so the cleared or loaded fields show after the partial
        // postback.
        this.ArticleSaveUpdatePanel.Update();
    }
}
