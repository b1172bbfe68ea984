/*
 * Runs an admin page for the single-page sections of the current menu, which are linked into a
 * tree through ParentId. Bind loads every section of the menu and has Function.PopulateTable copy
 * them into a table with a filled TitleText column. It binds that table both to the grid and to
 * the parent drop-down. EditBind loads one section into the form and prunes the drop-down so the
 * section cannot become its own parent or sit under one of the items that follow it at a deeper
 * level. SaveType and EditId carry the add or edit mode from the row command to Save_Click.
 * Permissions are role codes built from each section's id.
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

public partial class manage_PageChild : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.Visible = false;
        if (!IsPostBack)
        {
            Bind();
        }
    }

    protected void Bind()
    {
        //取数据
        String MenuId = ManageSiteInfo.GetMenuId();
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();

        // Only sections of the menu returned by GetMenuId are loaded.
        string w = String.Format("MenuId={0}", MenuId);

        DataTable dt = db.DataTable("OrderId,Title,FileName,ParentId,SinglePageId", "SinglePage", w, "OrderId ASC");
        db.Close();
        //加一列相对应的父栏目

        dt.Columns.Add("TitleText");
        DataTable outdt = dt.Clone();

        // The bound table is outdt, not dt. The grid and the drop-down therefore show the rows in
        // the order, and with the TitleText, that PopulateTable writes.
        Function.PopulateTable(dt, outdt, "Title", "SinglePageId", "ParentId", 0, 0);
        PageList.DataSource = outdt;
        PageList.DataBind();

        // The same table feeds the parent drop-down, with section ids as values and TitleText as
        // the visible text.
        ParentIdList.DataSource = outdt;
        ParentIdList.DataTextField = "TitleText";
        ParentIdList.DataValueField = "SinglePageId";
        ParentIdList.DataBind();
    }

    protected void EditBind()
    {
        //取数据
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();
        int editPageId;
        int.TryParse(EditId.Value, out editPageId);
        DataRow dr = db.TopRow("PageContent,ParentId,Title,FileName,OrderId,SinglePageId", "singlePage", String.Format("SinglePageId={0}", editPageId), "");
        db.Close();
        // The edited section is selected first so that the loop below can find its position and
        // depth in the drop-down.
        ParentIdList.SelectedValue = (string)dr["SinglePageId"];
        //a.设置一个文本变量b,以当前将移动部门的文本加下划线开始！
        string TitleText = ParentIdList.SelectedItem.Text;
        // The index of the last ┠ in an item's text is compared as its depth. If the edited item
        // has it at index 2, following items with it at 4 or 6 are removed, and the first item at
        // 2 or less ends the loop. Text without ┠ gives -1.
        int LineCount = TitleText.LastIndexOf("┠");
        //b.设置一个整型变量，记下当前要移动部门集合的项数。
        int OldItemsCount = ParentIdList.Items.Count;
        //c.设置for循环从当前确定的索引后一位开始循环。
        for (int i = (ParentIdList.SelectedIndex + 1); i < ParentIdList.Items.Count; i++)
        {
            //e.将所有大于或等于a指定的文本下划线集合项数的文本与a比较，如等于就与a相同，就移除！如小于就退出循环体！
            int LineCount2 = ParentIdList.Items[i].Text.LastIndexOf("┠");
            if (LineCount2 > LineCount)
            {
                // After RemoveAt, the next item shifts into position i, so i is stepped back to
                // examine it.
                ParentIdList.Items.RemoveAt(i);
                i--;
            }
            else
            {
                // Jumping i to the old count ends the loop at the first item that is not deeper.
                // Items are only ever removed, so the old count is never below the current count.
                i = OldItemsCount;
            }
        }
        //移除要自己
        ParentIdList.Items.RemoveAt(ParentIdList.SelectedIndex);
        // The current parent is selected only after pruning, from the items that are left.
        ParentIdList.SelectedValue = (string)dr["ParentId"];
        PageContent.Value = (string)dr["PageContent"];
        PageTitle.Text = (string)dr["Title"];
        FileName.Text = (string)dr["FileName"];
        OrderId.Text = dr["OrderId"].ToString();
    }

    protected void PageList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        PageList.PageIndex = e.NewPageIndex;
        Bind();
    }

    protected void PageList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string cmd = e.CommandName;
        string arg = e.CommandArgument.ToString();
        // Bind runs before every command, so the drop-down is complete again. The editPage branch
        // then prunes it through EditBind.
        Bind();
        switch (cmd)
        {
            case "addPage":
                SaveType.Text = "添加";
                Save.Text = "添加栏目";
                // The argument is the id of the row whose add button was clicked, and it is
                // preselected as the new section's parent.
                ParentIdList.SelectedValue = arg;
                PageTitle.Text = "";
                FileName.Text = "";
                PageContent.Value = "";
                break;
            case "editPage":
                SaveType.Text = "编辑";
                Save.Text = "编辑栏目";
                EditId.Value = arg;
                EditBind();
                break;
        }
        MenuSaveUpdatePanel.Update();
    }

    protected void PageList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //把根栏目行的编辑删除按纽去掉
        HiddenField parentIdHiddenField = (HiddenField)e.Row.FindControl("ParentIdHiddenField");
        string parentId = "";
        if (parentIdHiddenField != null)
        {
            parentId = parentIdHiddenField.Value.ToString();
        }
        // Rows whose ParentId is "0" lose their edit and delete buttons. Only data rows have the
        // hidden field, so other rows keep an empty parentId.
        if (parentId == "0")
        {

            ((Button)e.Row.FindControl("DelBt")).Visible = false;
            ((Button)e.Row.FindControl("EditBt")).Visible = false;
        }
        // DataItemIndex counts across all pages, while DataKeys holds only the current page. Item
        // 23 on page 2 with a page size of 10 gives index 3. Non-data rows have a negative
        // DataItemIndex, so they return here.
        int index = e.Row.DataItemIndex - (PageList.PageIndex * PageList.PageSize);
        if (index < 0)
        {
            return;
        }


        string dataKeyValue = PageList.DataKeys[index].Values[0].ToString();

        Button editBtn = (Button)e.Row.FindControl("EditBt");
        Button delBtn = (Button)e.Row.FindControl("DelBt");
        Button addBtn = (Button)e.Row.FindControl("AddButton");
        if (delBtn != null)
        {
            //权限
            if (!ManagerLogin.ValidateRole(String.Format("0_{0}_a", dataKeyValue)))
            {
                editBtn.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole(String.Format("0_{0}_b", dataKeyValue)))
            {
                delBtn.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole(String.Format("0_{0}_c", dataKeyValue)))
            {
                addBtn.Enabled = false;
            }
        }
    }

    protected void PageList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowindex = e.RowIndex;
        // The key is read before the permission check because the role code is built from the
        // section id.
        string delId = PageList.DataKeys[rowindex].Values[0].ToString();
        if (!ManagerLogin.ValidateRole(String.Format("0_{0}_b", delId)))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        //取数据
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();

        //表中全部记录
        DataTable chdt = db.DataTable("SinglePageId,ParentId", "SinglePage", String.Format("menuId={0}", ManageSiteInfo.GetMenuId()), "");
        //子id字符串
        string chStr = Function.ChildIdList(chdt, "SinglePageId", "ParentId", delId, true);
        //删除主栏目和子栏目
        db.Delete("SinglePage", String.Format("SinglePageId IN({0})", chStr));
        db.Close();
        Bind();
        Msg.Text = "栏目删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
    }

    protected void PageAddCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        //检测文件名是否已存在


        //取数据
        DbFactory df = new DbFactory();
        IDb db = df.DriverDb();
        db.Open();
        int i;
        // In add mode, any existing row with the same file name fails validation. Otherwise the
        // edited section is left out of the count, so saving without renaming passes. Single
        // quotes are doubled to stay inside the quoted value.
        string saveType = SaveType.Text;
        switch (saveType)
        {
            case "添加":
                i = db.Scalar("count(FileName)", "SinglePage", String.Format("FileName='{0}'", args.Value.ToString().Replace("'", "''")));
                break;
            default:
                int editPageId;
                int.TryParse(EditId.Value, out editPageId);
                i = db.Scalar("count(FileName)", "SinglePage", String.Format("FileName='{0}' AND SinglePageId<>{1}", args.Value.ToString().Replace("'", "''"), editPageId));
                break;
        }

        db.Close();
        // A count of zero means the file name is free.
        if (i > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }

    }
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            String st = SaveType.Text.Trim();
            if (st == "添加")
            {
                // Adding requires the _c role of the chosen parent, the same code that gates that
                // row's add button.
                if (!ManagerLogin.ValidateRole(String.Format("0_{0}_c", ParentIdList.SelectedValue)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }

                //保存数据

                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();

                // MenuId and SiteLanguage are written only on insert, and the edit branch leaves
                // them as they were. FileName is the only row passed 32 as its fourth value.
                string[,] pageItems = new string[7, 4] {
			    {"ParentId",ParentIdList.SelectedValue.ToString(),"int","0"},
		        {"Title",PageTitle.Text,"NVarChar","0"},
                {"FileName",FileName.Text,"NVarChar","32"},
                {"PageContent",PageContent.Value.ToString(),"NText","0"},
                {"MenuId",ManageSiteInfo.GetMenuId(),"int","0"},
                {"OrderId",OrderId.Text,"int","0"},
                {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}};
                db.Insert("SinglePage", pageItems);
                db.Close();

                Msg.Text = "栏目添加成功！";
                Msg.Visible = true;

                PageTitle.Text = "";
                FileName.Text = "";
                PageContent.Value = "";
                Bind();
            }
            else
            {
                int editId;
                int.TryParse(EditId.Value, out editId);
                // Editing checks the _a role of the section being edited. A non-numeric EditId
                // gives the code 0_0_a.
                if (!ManagerLogin.ValidateRole(String.Format("0_{0}_a", editId)))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;
                }

                //保存数据

                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();

                string[,] pageItems = new string[5, 4] {
		        {"Title",PageTitle.Text,"NVarChar","0"},
                {"FileName",FileName.Text,"NVarChar","32"},
                {"OrderId",OrderId.Text,"int","0"},
			    {"ParentId",ParentIdList.SelectedValue,"int","0"},
                {"PageContent",PageContent.Value.ToString(),"NText","0"},
                };
                String w = String.Format("SinglePageId={0}", editId);
                db.Update("SinglePage", pageItems, w);
                db.Close();

                Msg.Text = "子栏目编辑成功！";
                Msg.Visible = true;

                // Bind refills the drop-down, and EditBind prunes it again and reloads the saved
                // values, so the form stays on the edited section.
                Bind();
                EditBind();
            }
            MsgUpdatePanel.Update();
            PageListUpdatePanel.Update();
        }
    }
}
