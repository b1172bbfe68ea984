/*
 * Manages a tree of picture categories for the current admin menu. A grid lists them with edit and
 * delete per row, and a form adds a new category under a parent picked from a dropdown. Bind reads
 * the menu's flat PicClass rows, arranges them through Function.PopulateTable and binds the same
 * result to both the grid and the parent list. Rights are checked per category with role strings
 * "2_{id}_" plus a letter: d for edit, e for delete and f for adding a child. Deleting a category
 * also removes the categories listed under it and their pictures.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class manage_PicClass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The CSS class is reset on each request because the error paths switch it to errorMsg.
        Msg.CssClass = "msg";
        Msg.Visible = false;
        if (!IsPostBack)
        {
            Bind();
        }
    }
    protected void Bind()
    {
        string _menuId = ManageSiteInfo.GetMenuId();
        if (_menuId == null)
        {
            // With no menu id there is nothing to list, so the manager is logged out instead.
            ManagerLogin.Out();
        }
        else
        {
            DbFactory dbFactory = new DbFactory();

            IDb _db = dbFactory.DriverDb();
            _db.Open();
            string _strWhere = String.Format("MenuId={0}", _menuId);
            DataTable picClassTable = _db.DataTable("OrderId,ClassName,FileName,ParentId,PicClassId", "PicClass", _strWhere, "OrderId ASC");
            _db.Close();
            // ClassNameText is added before cloning so the tree table has the column too; the
            // dropdown displays that column.
            picClassTable.Columns.Add("ClassNameText");
            DataTable picClassTree = picClassTable.Clone();


            // The arguments name the text, id and parent columns and pass 0 and 0 as starting
            // values. The rows placed in picClassTree drive both controls.
            Function.PopulateTable(picClassTable, picClassTree, "ClassName", "PicClassId", "ParentId", 0, 0);
            PicClassList.DataSource = picClassTree;
            PicClassList.DataBind();
            //绑定下拉列表
            ClassList.DataSource = picClassTree;
            ClassList.DataTextField = "ClassNameText";
            ClassList.DataValueField = "PicClassId";
            ClassList.DataBind();

        }
    }
    protected void PicClassList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        PicClassList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void PicClassList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // EditIndex -1 takes every row out of edit mode.
        PicClassList.EditIndex = -1;
        Bind();
    }
    protected void PicClassList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int index = e.RowIndex;//得到当前行
        string picClassId = PicClassList.DataKeys[index].Values[0].ToString();//获取ID
        if (!ManagerLogin.ValidateRole(String.Format("2_{0}_e", picClassId)))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        DbFactory dbFactory = new DbFactory();
        IDb _db = dbFactory.DriverDb();
        _db.Open();
        DataTable picClassTable = _db.DataTable("PicClassId,ParentId", "PicClass", String.Format("menuId={0}", ManageSiteInfo.GetMenuId()), "");
        // ChildIdList works on the menu's id and parent pairs loaded just before, and its result
        // goes straight into the IN conditions below.
        string childrenPicClassIdStr = Function.ChildIdList(picClassTable, "PicClassId", "ParentId", picClassId, true);
        _db.Delete("PicClass", String.Format("PicClassId IN({0})", childrenPicClassIdStr));
        // Pictures are removed with the same id list, so none are left pointing at a deleted
        // category.
        _db.Delete("pic", String.Format("PicClassId IN({0})", childrenPicClassIdStr));
        _db.Close();
        Bind();
        Msg.Text = "分类删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
        AddPicClassUpdatePanel.Update();
    }

    protected void PicClassList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        PicClassList.EditIndex = e.NewEditIndex;
        Bind();
    }

    protected void PicClassList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (IsValid)
        {
            int index = e.RowIndex;//得到当前行
            if (!ManagerLogin.ValidateRole(String.Format("2_{0}_d", PicClassList.DataKeys[index].Values[0])))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            // The order id sits in the grid's second cell as its first control, while the name and
            // file name come from named template boxes.
            string orderId = ((TextBox)PicClassList.Rows[index].Cells[1].Controls[0]).Text.ToString();
            string className = ((TextBox)PicClassList.Rows[index].FindControl("ClassName")).Text.ToString();
            string fileName = ((TextBox)PicClassList.Rows[index].FindControl("FileName")).Text.ToString();

            //连接数据库
            DbFactory dbFactory = new DbFactory();
            IDb _db = dbFactory.DriverDb();
            _db.Open();
            // Values are written as NVarChar and int, with a size of 32 given for FileName.
            string[,] newValues = {
               {"ClassName",className,"NVarChar","0"}
               ,{"FileName",fileName,"NVarChar","32"}
               ,{"OrderId",orderId,"int","0"}
            };
            string picClassId = PicClassList.DataKeys[index].Values[0].ToString();//获取ID
            string _strWhere = String.Format("PicClassId={0}", picClassId);
            _db.Update("PicClass", newValues, _strWhere);
            _db.Close();

            Msg.Text = "分类编辑成功！";
            Msg.Visible = true;
        }


        //回到不可编辑状态以显示数据列表
        PicClassList.EditIndex = -1;
        Bind();
        MsgUpdatePanel.Update();
        AddPicClassUpdatePanel.Update();
    }



    protected void FileNameCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        DbFactory dbFactory = new DbFactory();
        IDb _db = dbFactory.DriverDb();
        _db.Open();
        // A category with the same file name in any menu makes the new name invalid; quotes are
        // doubled as in the other queries.
        int _count = _db.Scalar("count(FileName)", "PicClass", String.Format("FileName='{0}'", args.Value.ToString().Replace("'", "''")));
        _db.Close();
        if (_count > 0)
        { args.IsValid = false; }
        else
        { args.IsValid = true; }
    }
    protected void PicClassList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        HiddenField ParentIdHiddenField = (HiddenField)e.Row.FindControl("ParentIdHiddenField");
        string parentId="";
        if (ParentIdHiddenField != null)
        { parentId = ParentIdHiddenField.Value.ToString(); }
        // Top-level categories (ParentId "0") get no edit or delete buttons. Header and footer
        // rows have no hidden field, so parentId stays empty there.
        if (parentId == "0")
        {
            ((Button)e.Row.FindControl("DelBt")).Visible = false;
            ((Button)e.Row.FindControl("EditBt")).Visible = false;
        }
        // This uses the same page-offset subtraction as the message list: on page 2 of size 10,
        // item 23 maps to key 3. Negative results mean a non-data row.
        int _dataItemIndex = e.Row.DataItemIndex - PicClassList.PageIndex * PicClassList.PageSize;
        if (_dataItemIndex < 0)
        {
            return;
        }

        string pClassId = PicClassList.DataKeys[_dataItemIndex].Values[0].ToString();

        //权限判断
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole(String.Format("2_{0}_d", pClassId)))
            { EditBt.Enabled = false; }
            if (!ManagerLogin.ValidateRole(String.Format("2_{0}_e", pClassId)))
            { DelBt.Enabled = false; }
        }
    }

    protected void AddClass_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            
            // The right to add is checked on the chosen parent category with suffix f.
            if (!ManagerLogin.ValidateRole(String.Format("2_{0}_f", ClassList.SelectedValue)))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
            }
            else 
            {
                DbFactory dbFactory = new DbFactory();

                IDb _db = dbFactory.DriverDb();
                _db.Open();

                string[,] _NewValues = {
               {"ParentId",ClassList.SelectedValue.ToString(),"int","0"}
               ,{"ClassName",ClassName.Text,"NVarChar","0"}
               ,{"FileName",FileName.Text,"NVarChar","32"}
               ,{"MenuId",ManageSiteInfo.GetMenuId(),"int","0"}
               ,{"OrderId",OrderId.Text,"int","0"}
               ,{"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
            };
                _db.Insert("PicClass", _NewValues);
                _db.Close();

                Msg.Text = "分类添加成功！";
                Msg.Visible = true;
                // The name and file name are cleared for the next entry, while the order id and
                // parent choice stay.
                ClassName.Text = "";
                FileName.Text = "";
                Bind();
                MsgUpdatePanel.Update();
                PicClassListUpdatePanel.Update();
            }
        }
    }
    protected void PicClassListCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // EditIndex points at the row being edited, so its own PicClassId is excluded and keeping
        // an unchanged file name still passes.
        string _picClassId = PicClassList.DataKeys[PicClassList.EditIndex].Values[0].ToString();
        DbFactory dbFactory = new DbFactory();
        IDb _db = dbFactory.DriverDb();
        _db.Open();
        int _count = _db.Scalar("count(FileName)", "PicClass", String.Format("FileName='{0}' AND PicClassId<>{1}", args.Value.ToString().Replace("'", "''"), _picClassId));
        _db.Close();
        if (_count > 0)
        { args.IsValid = false; }
        else
        { args.IsValid = true; }
    }
}
