/*
 * Manages the article category tree for the menu currently selected in the admin session. Bind
 * loads that menu's categories and flattens them through Function.PopulateTable, then binds the
 * result to both the ArticleClassList grid and the ClassList parent dropdown used by the add form.
 * Each grid event (paging, edit, cancel, update, delete) changes the grid's state and then calls
 * Bind again, so every change re-reads the database. ManagerLogin.ValidateRole gates every write
 * and, in RowDataBound, enables or disables row buttons. Two custom validators reject a FileName
 * that another category already uses before add or update runs.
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

public partial class manage_ArticleClass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Msg is reset to the normal style and hidden on every request, so a message shows only
        // for the postback whose handler sets it.
        Msg.CssClass = "msg";
        Msg.Visible = false;
        if (!this.IsPostBack)
        {
            // On postbacks the grid and dropdown keep their view state; handlers that change data
            // call Bind themselves.
            this.Bind();
        }
    }
    //绑定数据
    protected void Bind()
    {
        String MenuId = ManageSiteInfo.GetMenuId();
        // A null menu id means no menu is selected in the session, so the manager is logged out
        // and nothing is bound.
        if (MenuId == null)
        {
            ManagerLogin.Out();
            return;
        }
        //DropDownList
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        String where = String.Format("MenuId={0}", MenuId);
        // Rows are ordered by OrderId before flattening, so siblings keep that order in both the
        // grid and the dropdown.
        DataTable dt = db.DataTable("OrderId,ClassName,FileName,ParentId,ArticleClassId", "ArticleClass", where, "OrderId ASC");
        db.Close();

        // ClassNameText is added before Clone so the cloned table has it too; ClassList shows this
        // column as its item text.
        dt.Columns.Add("ClassNameText");
        // Clone copies only the schema, which gives PopulateTable an empty table with the same
        // columns to fill.
        DataTable newClassTable = dt.Clone();
        Function.PopulateTable(dt, newClassTable, "ClassName", "ArticleClassId", "ParentId", 0, 0);

        this.ArticleClassList.DataSource = newClassTable;
        this.ArticleClassList.DataBind();

        this.ClassList.DataSource = newClassTable;
        this.ClassList.DataTextField = "ClassNameText";
        this.ClassList.DataValueField = "ArticleClassId";
        this.ClassList.DataBind();
    }

    protected void ArticleClassList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        this.ArticleClassList.PageIndex = e.NewPageIndex;
        this.Bind();
    }
    //取消编辑状态
    protected void ArticleClassList_RowCancelingEdit(object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
    {
        this.ArticleClassList.EditIndex = -1;
        this.Bind();
    }
    //删除
    protected void ArticleClassList_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
    {
        int DelIndex = e.RowIndex;
        // DataKeys holds only the current page's rows, and e.RowIndex is counted within that page,
        // so the two indexes match.
        string DelId = this.ArticleClassList.DataKeys[DelIndex].Values[0].ToString();
        // The role key is built from the category id with the "_e" suffix; a refused request shows
        // an error and stops before any database work.
        if (!ManagerLogin.ValidateRole(String.Format("1_{0}_e", DelId)))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }

        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // All id/parent pairs of the current menu are loaded so that ChildIdList can walk the tree
        // in memory.
        DataTable dt = db.DataTable("ArticleClassId,ParentId", "articleClass", String.Format("menuId={0}", ManageSiteInfo.GetMenuId()), "");
        // ChildIdList builds, from the deleted id and the loaded pairs, the list that goes inside
        // IN(...) for both deletes below.
        String where = Function.ChildIdList(dt, "ArticleClassId", "ParentId", DelId, true);
        db.Delete("articleClass", String.Format("ArticleClassId IN({0})", where));
        // Articles in the removed categories are deleted as well, on the same open connection.
        db.Delete("article", String.Format("ArticleClassId IN({0})", where));
        db.Close();

        this.Bind();
        this.Msg.Text = "分类删除成功！";
        this.Msg.Visible = true;
        MsgUpdatePanel.Update();
        // The add panel is refreshed so that the dropdown no longer offers the deleted categories
        // as parents.
        AddArticleClassUpdatePanel.Update();
    }
    //编辑行
    protected void ArticleClassList_RowEditing(object sender, System.Web.UI.WebControls.GridViewEditEventArgs e)
    {
        this.ArticleClassList.EditIndex = e.NewEditIndex;
        this.Bind();
    }
    //更新
    protected void ArticleClassList_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
    {
        // IsValid includes ArticleClassListCustomValidator; when it fails, no write happens, but
        // the code below still leaves edit mode and rebinds.
        if (this.IsValid)
        {
            int UpdateIndex = e.RowIndex;
            // Updating checks the "_d" suffix on the edited category's id; RowDataBound uses the
            // same key to disable EditBt.
            if (!ManagerLogin.ValidateRole(String.Format("1_{0}_d", this.ArticleClassList.DataKeys[UpdateIndex].Values[0])))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            // OrderId is read from the first control in the row's second cell, while the other two
            // fields are found by ID, so moving columns in the markup breaks this cast.
            String OrderId = ((TextBox)this.ArticleClassList.Rows[UpdateIndex].Cells[1].Controls[0]).Text.ToString();
            String ClassName = ((TextBox)this.ArticleClassList.Rows[UpdateIndex].FindControl("ClassName")).Text.ToString();
            String FileName = ((TextBox)this.ArticleClassList.Rows[UpdateIndex].FindControl("FileName")).Text.ToString();

            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Each entry gives a column name, the value, a type name and a number that db.Update
            // consumes.
            String[,] values = 
							  { 					  
								 {"ClassName",ClassName,"NVarChar","0"},
								 {"FileName",FileName,"NVarChar","32"},
								 {"OrderId",OrderId,"int","0"},
							  };
            string ArticleClassId = this.ArticleClassList.DataKeys[UpdateIndex].Values[0].ToString();
            string where = String.Format("ArticleClassId={0}", ArticleClassId);
            db.Update("ArticleClass", values, where);
            db.Close();

            this.Msg.Text = "分类编辑成功！";
            this.Msg.Visible = true;
        }
        // This runs whether or not validation passed, so the row always leaves edit mode.
        this.ArticleClassList.EditIndex = -1;
        this.Bind();
        MsgUpdatePanel.Update();
        AddArticleClassUpdatePanel.Update();
    }

    protected void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
    {
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // Single quotes are doubled so the value stays inside the SQL string literal, e.g. O'Neil
        // becomes 'O''Neil'. The count covers every ArticleClass row, not only the current menu's.
        int c = db.Scalar("count(FileName)", "ArticleClass", String.Format("FileName='{0}'", args.Value.ToString().Replace("'", "''")));
        db.Close();
        if (c > 0)
        {
            // Example: entering "news" when any category already has FileName "news" gives c = 1
            // and the add is refused.
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }

    protected void ArticleClassList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        //如果是ParentID为系统分类不出现删除修改按钮
        HiddenField ParentIdHiddenField = (HiddenField)e.Row.FindControl("ParentIdHiddenField");
        // Header and footer rows have no hidden field, so ParentId stays "" and their buttons are
        // left alone.
        string ParentId = "";
        if (ParentIdHiddenField != null)
        {
            ParentId = ParentIdHiddenField.Value.ToString();
        }
        if (ParentId == "0")
        {
            ((Button)e.Row.FindControl("DelBt")).Visible = false;
            ((Button)e.Row.FindControl("EditBt")).Visible = false;
        }
        //如果不具有权限不显示
        int DrIndex = e.Row.DataItemIndex - this.ArticleClassList.PageIndex * this.ArticleClassList.PageSize;//当前行号
        // DataItemIndex counts across the whole data source, so the page offset is subtracted to
        // index DataKeys. With PageSize 10 on the second page, item 13 gives 3. Header rows give a
        // negative value and return here.
        if (DrIndex < 0)
        {
            return;
        }
        string ArticleClassId = this.ArticleClassList.DataKeys[DrIndex].Values[0].ToString();
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        // Only rows that contain DelBt are checked.
        if (DelBt != null)
        {
            // These keys mirror the handlers: "_d" governs EditBt as in RowUpdating, and "_e"
            // governs DelBt as in RowDeleting.
            if (!ManagerLogin.ValidateRole(String.Format("1_{0}_d", ArticleClassId)))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole(String.Format("1_{0}_e", ArticleClassId)))
            {
                DelBt.Enabled = false;
            }
        }
    }

    protected void AddClass_Click(object sender, EventArgs e)
    {
        // The permission below is checked against the selected parent with the "_f" suffix, so
        // adding needs rights on the parent category.
        if (this.IsValid)
        {
            //验证权限
            if (!ManagerLogin.ValidateRole(String.Format("1_{0}_f", ClassList.SelectedValue)))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }

            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // The new row takes its parent from the dropdown, plus the current menu id and site
            // language from ManageSiteInfo.
            String[,] values = 
				{
							 {"ParentId",ClassList.SelectedValue.ToString(),"int","0"},
							 {"ClassName",ClassName.Text,"NVarChar","0"},
							 {"FileName",FileName.Text,"NVarChar","32"},
							 {"MenuId",ManageSiteInfo.GetMenuId(),"int","0"},
							 {"OrderId",OrderId.Text,"int","0"},
							 {"SiteLanguage",ManageSiteInfo.SiteLanguage().ToString(),"int","0"},
						};
            db.Insert("ArticleClass", values);
            db.Close();

            this.Msg.Text = "分类添加成功！";
            this.Msg.Visible = true;
            this.ClassName.Text = "";
            this.FileName.Text = "";
            // The form is cleared and OrderId is reset to "0" so that the next entry starts fresh.
            this.OrderId.Text = "0";

            this.Bind();
            MsgUpdatePanel.Update();
            // Both the grid panel and, through Bind, the dropdown pick up the new category.
            ArticleClassListUpdatePanel.Update();
        }
    }
    protected void ArticleClassListCustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
    {
        // EditIndex identifies the row being edited; its own id is excluded from the count, so
        // keeping the category's current FileName passes.
        string ArticleClassId = this.ArticleClassList.DataKeys[ArticleClassList.EditIndex].Values[0].ToString();
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        int c = db.Scalar("count(FileName)", "ArticleClass", String.Format("FileName='{0}' AND ArticleClassId<>{1}", args.Value.ToString().Replace("'", "''"), ArticleClassId));
        db.Close();
        if (c > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
}
