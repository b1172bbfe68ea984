/*
 * Admin page for the product class tree of the current menu. Bind reads that menu's classes and
 * has Function.PopulateTable copy them into a cloned table with an extra ClassNameText column. It
 * binds the result to both the GridView and the parent drop-down. The delete, update and add
 * actions each check a manager role code of the form "3_<classId>_<letter>" first, then write
 * through IDb and call Bind again. Results show in Msg inside update panels that are refreshed
 * explicitly. Two custom validators reject a FileName that another class already uses.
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

public class manage_ProductClass : System.Web.UI.Page
{
    /// <summary>
    /// Msg is the single status label for every handler. Page_Load hides it and restores the "msg"
    /// class on each request, and the refusal paths switch it to "errorMsg".
    /// </summary>
    protected Label Msg;
    protected UpdatePanel MsgUpdatePanel;
    protected Panel TitlePanel;
    protected Button OkBt;
    protected Button CancelBt;
    protected Panel MpePanel;
    protected GridView ProductClassList;
    protected UpdatePanel ProductClassListUpdatePanel;
    protected DropDownList ClassList;
    protected TextBox OrderId;
    protected RequiredFieldValidator OrderIdRequired;
    protected RegularExpressionValidator OrderIdFormat;
    protected TextBox ClassName;
    protected RequiredFieldValidator ClassNameRequired;
    protected TextBox FileName;
    protected RequiredFieldValidator FileNameRequired;
    protected RegularExpressionValidator FileNameFormat;
    protected CustomValidator FileNameCustomValidator;
    protected Button AddClass;
    protected UpdatePanel AddProductClassUpdatePanel;

    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.CssClass = "msg";
        Msg.Visible = false;
        // Only the first request binds here. Postbacks rebind inside the handlers after their
        // changes, and otherwise the grid keeps its view state.
        if (!IsPostBack)
        {
            Bind();
        }

    }
    protected void Bind()
    {
        // The query is scoped by the menu id from ManageSiteInfo, so only that menu's classes
        // appear in the grid and the drop-down.
        string menuId = ManageSiteInfo.GetMenuId();
        DbFactory df = new DbFactory();
        IDb d = df.DriverDb();
        d.Open();
        string sql = string.Format("MenuId={0}", menuId);
        DataTable dt = d.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "ProductClass", sql, "OrderId ASC");
        d.Close();

        // The column is added before Clone so the clone's schema includes ClassNameText. Clone
        // copies the columns only, not the rows.
        dt.Columns.Add("ClassNameText");
        DataTable newClassTable = dt.Clone();
        // PopulateTable fills newClassTable from dt, starting from the arguments 0 and 0. The
        // drop-down displays ClassNameText, so that is the column this call must fill.
        Function.PopulateTable(dt, newClassTable, "ClassName", "ProductClassId", "ParentId", 0, 0);

        ProductClassList.DataSource = newClassTable;
        ProductClassList.DataBind();

        // The grid and the drop-down share one table, so the parent list always matches the rows
        // shown.
        ClassList.DataSource = newClassTable;
        ClassList.DataTextField = "ClassNameText";
        ClassList.DataValueField = "ProductClassId";
        ClassList.DataBind();


        
    }
    /// <summary>
    /// PageIndex is set before Bind so the rebind shows the requested page.
    /// </summary>
    protected void ProductClassList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.ProductClassList.PageIndex = e.NewPageIndex;
        this.Bind();
    }
    protected void ProductClassList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        this.ProductClassList.EditIndex = -1;
        Bind();
    }
    /// <summary>
    /// Deleting needs the "_e" code for the class, the same code RowDataBound uses to disable
    /// DelBt.
    /// </summary>
    protected void ProductClassList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowIndex = e.RowIndex;
        string keyValue = this.ProductClassList.DataKeys[rowIndex].Values[0].ToString();
        if (!ManagerLogin.ValidateRole(string.Format("3_{0}_e", keyValue)))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            this.MsgUpdatePanel.Update();
            return;
        }
        DbFactory df = new DbFactory();
        IDb d = df.DriverDb();
        d.Open();
        //删除当前类别以及子类别的产品
        DataTable classTable = d.DataTable("ProductClassId,ParentId","ProductClass",string.Format("menuId={0}", ManageSiteInfo.GetMenuId()),"");
        // Passing true includes the clicked class itself. One IN list then removes the class, all
        // its subclasses, and every product filed under any of them.
        string idChildList = Function.ChildIdList(classTable, "ProductClassId", "ParentId", keyValue, true);
        d.Delete("ProductClass", string.Format("ProductClassId IN({0})", idChildList));
        d.Delete("Product", string.Format("ProductClassId IN({0})", idChildList));
        d.Close();
        this.Bind();
        Msg.Text = "分类删除成功！";
        Msg.Visible = true;
        this.MsgUpdatePanel.Update();
        // The add panel is refreshed because its parent drop-down was rebound without the removed
        // classes.
        this.AddProductClassUpdatePanel.Update();
    }
    protected void ProductClassList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        this.ProductClassList.EditIndex = e.NewEditIndex;
        this.Bind();
    }
    /// <summary>
    /// When validation fails nothing is written, but the row still leaves edit mode and the grid is
    /// rebound.
    /// </summary>
    protected void ProductClassList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (IsValid)
        {
            int rowIndex = e.RowIndex;
            // Updating needs the "_d" code, the same code RowDataBound uses to disable EditBt.
            if (!ManagerLogin.ValidateRole(string.Format("3_{0}_d", this.ProductClassList.DataKeys[rowIndex].Values[0])))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                this.MsgUpdatePanel.Update();
                return;
            }
            // OrderId comes from the first control in cell 1, the edit box of a bound column.
            // ClassName and FileName are found by ID in template fields.
            string orderId = ((TextBox)this.ProductClassList.Rows[rowIndex].Cells[1].Controls[0]).Text.ToString();
            string className = ((TextBox)ProductClassList.Rows[rowIndex].FindControl("ClassName")).Text.ToString();
            string fileName = ((TextBox)ProductClassList.Rows[rowIndex].FindControl("FileName")).Text.ToString();
            DbFactory df = new DbFactory();
            IDb d = df.DriverDb();
            d.Open();
            // Each row gives a column name, value, database type and size. FileName is limited to
            // 32.
            string[,] para = new string[,]
            {
            {"ClassName",className,"NVarChar","0"},
            {"FileName",fileName,"NVarChar","32"},
            {"OrderId",orderId,"int","0"}
            };
            string keyValue = this.ProductClassList.DataKeys[rowIndex].Values[0].ToString();
            string sql = string.Format("ProductClassId={0}", keyValue);
            d.Update("ProductClass", para, sql);
            d.Close();
            Msg.Text = "分类编辑成功！";
            Msg.Visible = true;
        }
        this.ProductClassList.EditIndex = -1;
        this.Bind();
        MsgUpdatePanel.Update();
        AddProductClassUpdatePanel.Update();
    }
    /// <summary>
    /// Counts matching FileName across the whole ProductClass table, with no menu or language
    /// filter, so a name used anywhere makes the add form invalid. Apostrophes are doubled before
    /// the value goes into the quoted filter.
    /// </summary>
    protected void FileNameCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        DbFactory df = new DbFactory();
        IDb d = df.DriverDb();
        d.Open();
        int count = d.Scalar("count(FileName)", "ProductClass", string.Format("FileName='{0}'", args.Value.ToString().Replace("'", "''")));
        d.Close();
        if (count > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    protected void ProductClassList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Rows without the hidden field, such as the header, keep ParentId empty and skip the next
        // check.
        HiddenField ParentIdHiddenField = (HiddenField)e.Row.FindControl("ParentIdHiddenField");
        string ParentId = "";
        if (ParentIdHiddenField != null)
        {
            ParentId = ParentIdHiddenField.Value.ToString();
        }
        // A ParentId of "0" marks a top-level class, and such rows get their edit and delete
        // buttons hidden.
        if (ParentId == "0")
        {
            ((Button)e.Row.FindControl("DelBt")).Visible = false;
            ((Button)e.Row.FindControl("EditBt")).Visible = false;
        }

        //防止页眉行，页脚行
        int dataIndex = e.Row.DataItemIndex - this.ProductClassList.PageIndex * this.ProductClassList.PageSize;
        // DataItemIndex counts across all pages, while DataKeys covers only the current page.
        // Example: PageIndex 2, PageSize 10 and DataItemIndex 23 give key index 3. Header and
        // footer rows have DataItemIndex -1, so their result is negative and they are skipped.
        if (dataIndex < 0)
        { }
        else
        {
            string keyValue = this.ProductClassList.DataKeys[dataIndex].Values[0].ToString();

            Button EditBt = (Button)e.Row.FindControl("EditBt");
            Button DelBt = (Button)e.Row.FindControl("DelBt");
            // DelBt is null on rows without the button template, and EditBt is expected to exist
            // whenever DelBt does.
            if (DelBt != null)
            {
                if (!ManagerLogin.ValidateRole(string.Format("3_{0}_d", keyValue)))
                {
                    EditBt.Enabled = false;

                }
                if (!ManagerLogin.ValidateRole(string.Format("3_{0}_e", keyValue)))
                {
                    DelBt.Enabled = false;

                }

            }
        }
    }
    /// <summary>
    /// The selected class becomes ParentId, and the "_f" code on that parent decides whether a
    /// class may be added under it.
    /// </summary>
    protected void AddClass_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            //判断是否有增加权限
            if (!ManagerLogin.ValidateRole(string.Format("3_{0}_f", ClassList.SelectedValue)))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                this.MsgUpdatePanel.Update();
                return;
            }
            DbFactory df = new DbFactory();
            IDb d = df.DriverDb();
            d.Open();
            string[,] para = new string[,]
            {
                {"ParentId",ClassList.SelectedValue.ToString(),"int","0"},
                {"ClassName",ClassName.Text,"NVarChar","0"},
                {"FileName",FileName.Text,"NVarChar","32"},
                {"OrderId",OrderId.Text,"int","0"},
                {"MenuId",ManageSiteInfo.GetMenuId(),"int","0"},
                {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
            };
            d.Insert("ProductClass", para);
            d.Close();
            Msg.Text = "分类添加成功！";
            Msg.Visible = true;
            // ClassName and FileName are cleared for the next entry, while OrderId keeps its
            // value.
            ClassName.Text = "";
            FileName.Text = "";
            Bind();
            this.MsgUpdatePanel.Update();
            this.ProductClassListUpdatePanel.Update();
        }
    }
    
    /// <summary>
    /// Runs only while a row is being edited, since the key comes from the row at EditIndex. The
    /// edited class's own row is excluded, so saving it with its current FileName passes. Like the
    /// add check, it ignores menu and language.
    /// </summary>
    protected void ProductClassListCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        string keyValue = this.ProductClassList.DataKeys[this.ProductClassList.EditIndex].Values[0].ToString();
        DbFactory df = new DbFactory();
        IDb d = df.DriverDb();
        d.Open();
        int count = d.Scalar("count(FileName)", "ProductClass", string.Format("FileName='{0}' AND ProductClassId<>{1}", args.Value.ToString().Replace("'", "''"), keyValue));
        d.Close();
        if (count > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    
}
