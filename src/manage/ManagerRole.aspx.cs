/*
 * Manages administrator roles: it lists them in a paged grid, adds new ones, deletes those no
 * manager still belongs to, and edits a role's permissions. Editing builds two checkbox trees. One
 * comes from a back-office menu XML file, with node values prefixed "A_" to "D_" by depth. The
 * other comes from content categories in the database. Nodes whose values appear in the role's
 * comma-separated RoleList are then checked. Saving joins posted checkbox values and checked node
 * values into a new RoleList and rebuilds the grid and both trees. ValidateRole with the suffixes
 * "_a", "_b" and "_c" gates add, edit and delete.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using PelsaVio.Data;
using PelsaVio.Web;
using PelsaVio.Data.Xml;

public partial class manage_ManagerRole : System.Web.UI.Page
{
    //----------------------------------------------------------------
    // Page_Load 页面加载
    //----------------------------------------------------------------
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the "_a" permission the add button is only disabled here, so AddRole_Click
        // checks the same permission again on the server.
        if (!ManagerLogin.ValidateRole("D_ManagerRole.aspx_a"))
        {
            AddRole.Enabled = false;
        }

        // The message is reset on every request, so it shows only when a handler later in the same
        // request sets its text and makes it visible.
        Msg.CssClass = "msg";
        Msg.Visible = false;
        if (!IsPostBack)
        {
            // Only the first request binds the grid; on postbacks the grid comes from view state
            // unless a handler calls Bind after changing PageIndex or EditIndex.
            Bind(); //数据绑定
        }
    }

    //----------------------------------------------------------------
    // Bind 数据绑定
    //----------------------------------------------------------------
    protected void Bind()
    {
        //---------------------------------------------------------------
        //执行数据库查询
        DbFactory dbf = new DbFactory();
        IDb db = dbf.DriverDb();
        db.Open();

        // Every role is loaded oldest first, with an empty filter string, and the grid does its
        // own paging over the full table.
        DataTable DataSource = db.DataTable("RoleId,Title,AddTime,UpTime", "managerRole", "", "AddTime ASC");
        db.Close();

        ManagerRoleList.DataSource = DataSource;
        ManagerRoleList.DataBind();
    }

    //----------------------------------------------------------------
    // ManageTreeView 绑定
    //----------------------------------------------------------------
    protected void HouTaiTreeViewBind()
    {
        // The tree is cleared first because EditBind calls this on every edit and save, and
        // without the clear the same nodes would pile up.
        HouTaiTreeView.Nodes.Clear();
        string xmlFile = HttpContext.Current.Server.MapPath("~/App_Data/ManageMenuTree.xml");
        XmlProvider xmlTree = new XmlProvider(xmlFile);

        DataTable dtTopMenu = new DataTable();
        DataTable dtMiddleMenu = new DataTable();
        // Each row is a top-level menu item whose href becomes the node value with an "A_" prefix,
        // for example "X.aspx" gives "A_X.aspx"; that same href is then used in the XPath filter
        // that finds its children.
        dtTopMenu = xmlTree.ReadAttributes("descendant::Doc");
        for (int tm0 = 0; tm0 < dtTopMenu.Rows.Count; tm0++)
        {
            DataRow row = dtTopMenu.Rows[tm0];
            string topText = row["text"].ToString();
            string topHref = row["href"].ToString();

            TreeNode node0 = new TreeNode(topText, "A_" + topHref);

             //添加下级节点
            dtMiddleMenu = xmlTree.ReadAttributes("descendant::Doc/TopMenu[@href='" + topHref + "']");

            //主页的第二级菜单不是子菜单,单独处理
            if (dtMiddleMenu != null && topHref != "ContentManage.aspx")
            {
                // For every root except ContentManage.aspx, each middle item becomes a "B_" node,
                // and its href keys the next XPath lookup.
                for (int tm1 = 0; tm1 < dtMiddleMenu.Rows.Count; tm1++)
                {
                    DataRow rowLeftMenu = dtMiddleMenu.Rows[tm1];
                    string middleText = rowLeftMenu["text"].ToString();
                    string middleHref = rowLeftMenu["href"].ToString();

                    TreeNode tm = new TreeNode(middleText, "B_" + middleHref);

                    //添加循环子节点
                    DataTable dtLeftMenu = xmlTree.ReadAttributes("descendant::Doc/TopMenu/LeftMenu[@href='" + middleHref + "']");

                    // When ReadAttributes returns null, this level is skipped, but the parent node
                    // is still added below.
                    if (dtLeftMenu != null)
                    {
                        for (int k = 0; k < dtLeftMenu.Rows.Count; k++)
                        {
                            DataRow rowSubMenu = dtLeftMenu.Rows[k];
                            string leftText = rowSubMenu["text"].ToString();
                            string leftHref = rowSubMenu["href"].ToString();

                            TreeNode node = new TreeNode(leftText, "C_" + leftHref);

                            // The fourth level gives "D_" leaf nodes, so the finished tree uses
                            // four prefixes, A_ to D_, one per depth.
                            DataTable dtSubMenu = xmlTree.ReadAttributes("descendant::Doc/TopMenu/LeftMenu/MainMenu[@href='" + leftHref + "']");

                            if (dtSubMenu != null)
                            {
                                for (int no = 0; no < dtSubMenu.Rows.Count; no++)
                                {
                                    DataRow mainRow = dtSubMenu.Rows[no];
                                    string mainText = mainRow["text"].ToString();
                                    string mainHref = mainRow["href"].ToString();
                                    TreeNode nodeMain = new TreeNode(mainText, "D_" + mainHref);
                                    nodeMain.Expand();
                                    node.ChildNodes.Add(nodeMain);
                                }
                            }

                            node.Expand();
                            tm.ChildNodes.Add(node);
                        }
                    }

                    tm.Expand();
                    node0.ChildNodes.Add(tm);
                }
            }

            // Every level is expanded, so the whole tree shows open and each checkbox can be seen
            // without clicking.
            node0.Expand();
            HouTaiTreeView.Nodes.Add(node0);
        }
    }

    //----------------------------------------------------------------
    // ManageTreeView 绑定
    //----------------------------------------------------------------
    protected void EditBind()
    {
        // The back-office tree is rebuilt first so that OperNode at the end can check its nodes
        // against the role's RoleList.
        HouTaiTreeViewBind();


        int roleId;
        // EditId is the hidden field set by ManagerRole_RowCommand or kept through Save_Click; if
        // it does not parse, roleId stays 0.
        int.TryParse(EditId.Value, out roleId);
        ManagerTreeView.Nodes.Clear();


        DbFactory dbf = new DbFactory();
        IDb db = dbf.DriverDb();
        db.Open();

        // This role row supplies RoleList for checking both trees and the values shown in the edit
        // panel further down.
        DataRow info = db.TopRow("*", "managerRole", "roleId=" + roleId, "");
        // Top-level menus with Attributer below 901 in the current site language are read, ordered
        // by location, then OrderId, then MenuId.
        DataTable dtTopMenu = db.DataTable("MenuId,MenuName,Attributer", "menu", "Attributer<901 AND SiteLanguage=" + ManageSiteInfo.SiteLanguage() + " ", "Location ASC, OrderId ASC,MenuId ASC");

        for (int tm0 = 0; tm0 < dtTopMenu.Rows.Count; tm0++)
        {
            DataRow row = dtTopMenu.Rows[tm0];
            string attributer = row["Attributer"].ToString();
            string menuId = row["MenuId"].ToString();
            DataTable dtLeftMenu = new DataTable();
            // Attributer picks the table each menu's categories come from. The cases rename
            // columns so every table ends up with ClassName, id, ParentId and FileName for
            // PopulateManagerTreeNode; for example, ArticleClassId becomes id. Cases 4 and 5 are
            // flat, with id set to MenuId and ParentId fixed at 0. Any other value skips the menu
            // through continue.
            switch (attributer)
            {
                case "0":
                    dtLeftMenu = db.DataTable("Title,FileName,ParentId,SinglePageId,MenuId", "SinglePage", "MenuId=" + menuId + "", "OrderId ASC");
                    dtLeftMenu.Columns["Title"].ColumnName = "ClassName";
                    dtLeftMenu.Columns["SinglePageId"].ColumnName = "id";
                    break;
                case "1":
                    dtLeftMenu = db.DataTable("ClassName,FileName,ParentId,ArticleClassId,MenuId", "articleClass", "MenuId=" + menuId + "", "OrderId ASC");
                    dtLeftMenu.Columns["ArticleClassId"].ColumnName = "id";
                    break;
                case "2":
                    dtLeftMenu = db.DataTable("ClassName,FileName,ParentId,PicClassId,MenuId", "picClass", "MenuId=" + menuId + "", "OrderId ASC");
                    dtLeftMenu.Columns["PicClassId"].ColumnName = "id";
                    break;
                case "3":
                    dtLeftMenu = db.DataTable("ClassName,FileName,ParentId,ProductClassId,MenuId", "productClass", "MenuId=" + menuId + "", "OrderId ASC");
                    dtLeftMenu.Columns["ProductClassId"].ColumnName = "id";
                    break;
                case "4":
                    dtLeftMenu = db.DataTable("MenuName,FileName,MenuId as id,0 as ParentId,MenuId", "MessageConfig", "MenuId=" + menuId + "", "");
                    dtLeftMenu.Columns["MenuName"].ColumnName = "ClassName";
                    break;
                case "5":
                    dtLeftMenu = db.DataTable("MenuName,FileName,MenuId as id,0 as ParentId,MenuId", "JobConfig", "MenuId=" + menuId + "", "");
                    dtLeftMenu.Columns["MenuName"].ColumnName = "ClassName";
                    break;
                default:
                    continue;
            }

            if (dtLeftMenu.Rows.Count > 0) // 如果此一级栏目下存在二级栏目,则将二级栏目添加绑定
            {
                // The tree is built under a throwaway node tm, starting from parent id 0, and only
                // its first child goes into ManagerTreeView.
                TreeNode tm = new TreeNode();
                Function.PopulateManagerTreeNode(dtLeftMenu, tm, "ClassName", "id", "ParentId", 0, "FileName", attributer, info["RoleList"].ToString());
                ManagerTreeView.Nodes.Add(tm.ChildNodes[0]);
            }
        }
        // The connection is closed only after the loop because every category query inside it
        // shares this one connection.
        db.Close();

        RoleId.Text = info["roleId"].ToString();
        RoleTitle.Text = info["Title"].ToString();
        AddTime.Text = info["AddTime"].ToString();
        // IsAdmin is stored as an int, and only the string "1" checks the box; any other value,
        // including an empty one, clears it.
        string isAdminStr = info["IsAdmin"].ToString();
        if (isAdminStr == "1")
        {
            IsAdmin.Checked = true;
        }
        else
        {
            IsAdmin.Checked = false;
        }
        // Level 0 makes OperNode walk every root of the back-office tree and recurse through its
        // children.
        OperNode(null, HouTaiTreeView, 0, info["RoleList"].ToString());

        // A client-side onclick is attached that calls OnTreeNodeChecked() whenever the category
        // tree is clicked.
        ManagerTreeView.Attributes.Add("onclick", "OnTreeNodeChecked()");
    }

    //----------------------------------------------------------------
    // ManagerRoleList_PageIndexChanging 页码改变时产生
    //----------------------------------------------------------------
    protected void ManagerRoleList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        ManagerRoleList.PageIndex = e.NewPageIndex;
        Bind();
    }

    //----------------------------------------------------------------
    // ManagerRoleList_RowCancelingEdit 编辑取消时产生
    //----------------------------------------------------------------
    protected void ManagerRoleList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An EditIndex of -1 takes the grid out of row-edit mode before it is rebound.
        ManagerRoleList.EditIndex = -1;
        Bind();
    }

    //----------------------------------------------------------------
    // ManagerRoleList_RowDeleting 删除数据前产生
    //----------------------------------------------------------------
    protected void ManagerRoleList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int index = e.RowIndex;
        if (!ManagerLogin.ValidateRole("D_ManagerRole.aspx_c"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        // The first DataKeys value of the row is the role id used in the queries below.
        string gId = ManagerRoleList.DataKeys[index].Values[0].ToString();

        DbFactory dbf = new DbFactory();
        IDb db = dbf.DriverDb();
        db.Open();

        // manager.roleId holds comma-delimited ids, so the pattern needs commas on both sides: for
        // gId 5, ",5," matches "…,5,…" but not ",15,".
        int count = db.Scalar("count(roleId)", "manager", "roleId LIKE '%," + gId + ",%'");
        if (count > 0)
        {
            // The connection is closed on this branch too, because the error path returns without
            // reaching the close in the else branch.
            db.Close();
            Msg.CssClass = "errorMsg";
            Msg.Text = "组删除出错：还有管理员属于此组";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
        }
        else
        {
            db.Delete("managerRole", "RoleId=" + gId);
            db.Close();

            Bind();

            Msg.Text = "组删除成功！";
            Msg.Visible = true;
            // The edit panel is hidden because it may still show the role that was just deleted.
            ManagerRoleEditPanel.CssClass = "hide"; //隐藏
            MsgUpdatePanel.Update();
            ManagerRoleEditUpdatePanel.Update();
        }
    }

    //----------------------------------------------------------------
    // ManagerRoleList_RowEditing 编辑数据时产生
    //----------------------------------------------------------------
    protected void ManagerRoleList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        ManagerRoleList.EditIndex = e.NewEditIndex;
        Bind(); // 重新执行数据绑定
    }

    //----------------------------------------------------------------
    // ManagerRoleList_RowUpdating 数据产生更新时产生
    //----------------------------------------------------------------
    protected void ManagerRoleList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (IsValid)
        {
        }

        ManagerRoleList.EditIndex = -1;
        Bind();
    }

    //----------------------------------------------------------------
    // ManagerRoleList_RowDataBound 绑定数据时产生
    //----------------------------------------------------------------
    protected void ManagerRoleList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // FindControl returns null on header and footer rows, so the DelBt null check stands in
        // for "this is a data row", and EditBt is used on the assumption it exists whenever DelBt
        // does.
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole("D_ManagerRole.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_ManagerRole.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
    }

    //添加事件
    protected void AddRole_Click(object sender, EventArgs e)
    {
        // IsValid includes CustomValidator1, so an existing title stops the insert before any
        // database work.
        if (IsValid)
        {
            if (!ManagerLogin.ValidateRole("D_ManagerRole.aspx_a"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();

            //声明一个参数数组
            string[,] paramArr = new string[2, 4];
            // Each parameter row holds a column name, a value, a database type name and a size;
            // SiteLanguage uses size "0" with type int.
            paramArr[0, 0] = "Title";
            paramArr[0, 1] = AddRoleTitle.Text;
            paramArr[0, 2] = "NVarChar";
            paramArr[0, 3] = "32";
            paramArr[1, 0] = "SiteLanguage";
            paramArr[1, 1] = ManageSiteInfo.SiteLanguage();
            paramArr[1, 2] = "int";
            paramArr[1, 3] = "0";

            // Only Title and SiteLanguage are supplied, so RoleList and IsAdmin are not set by
            // this insert.
            db.Insert("managerRole", paramArr);
            db.Close();

            Msg.Text = "管理员组添加成功！";
            Msg.Visible = true;
            AddRoleTitle.Text = "";
            Bind();

            MsgUpdatePanel.Update();
            ManagerRoleListUpdatePanel.Update();
        }
    }

    //验证组名是否重复
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        DbFactory dbf = new DbFactory();
        IDb db = dbf.DriverDb();
        db.Open();

        // Single quotes are doubled so the title stays a SQL string literal; the count has no
        // SiteLanguage filter, so a title used in any language counts as a duplicate.
        int count = db.Scalar("count([Title])", "managerRole", "Title='" + args.Value.ToString().Replace("'", "''") + "' ");
        db.Close();
        if (count > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }

    //更新事件
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            if (!ManagerLogin.ValidateRole("D_ManagerRole.aspx_b"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            // RoleList is built as values that each end with a comma, for example "a,b,", which is
            // the shape OperNode's child check and the delete LIKE rely on. A posted checkbox name
            // that repeats arrives from Request.Form already comma-joined.
            System.Text.StringBuilder operList = new System.Text.StringBuilder();
            if (Request.Form["checkbox1"] != null) //如果复选框放在页中，则字串格式为：Request.Form["checkbox1"]
                operList.AppendFormat("{0},", Request.Form["checkbox1"].ToString());
            if (Request.Form["checkbox2"] != null)
                operList.AppendFormat("{0},", Request.Form["checkbox2"].ToString());
            if (Request.Form["checkbox3"] != null)
                operList.AppendFormat("{0},", Request.Form["checkbox3"].ToString());
            if (Request.Form["checkbox4"] != null)
                operList.AppendFormat("{0},", Request.Form["checkbox4"].ToString());
            if (Request.Form["checkbox5"] != null)
                operList.AppendFormat("{0},", Request.Form["checkbox5"].ToString());
            if (Request.Form["checkbox6"] != null)
                operList.AppendFormat("{0},", Request.Form["checkbox6"].ToString());
            if (Request.Form["checkbox7"] != null)
                operList.AppendFormat("{0},", Request.Form["checkbox7"].ToString());
            if (Request.Form["checkbox8"] != null)
                operList.AppendFormat("{0},", Request.Form["checkbox8"].ToString());
            // A category node is appended only when the list built so far does not already contain
            // its value followed by "_".
            if (ManagerTreeView.CheckedNodes.Count > 0)
            {
                foreach (TreeNode tn in ManagerTreeView.CheckedNodes)
                {
                    string id = tn.Value;
                    if (!operList.ToString().Contains(id + "_"))
                    {
                        operList.AppendFormat("{0},", id);
                    }
                }
            }
            // Back-office node values, prefixed A_ to D_, are appended with no containment check.
            if (HouTaiTreeView.CheckedNodes.Count > 0)
            {
                foreach (TreeNode tn in HouTaiTreeView.CheckedNodes)
                {
                    string id = tn.Value;
                    operList.AppendFormat("{0},", id);
                }
            }

            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();

            string isAdminStr = "0";
            if (IsAdmin.Checked)
            {
                isAdminStr = "1";
            }
            //声明一个参数数组
            string[,] paramArr = new string[3, 4];
            paramArr[0, 0] = "Title";
            paramArr[0, 1] = RoleTitle.Text.ToString();
            paramArr[0, 2] = "NVarChar";
            paramArr[0, 3] = "32";
            // RoleList is written as NText with size "0", so the length of the joined list is not
            // capped by a size here.
            paramArr[1, 0] = "RoleList";
            paramArr[1, 1] = operList.ToString();
            paramArr[1, 2] = "NText";
            paramArr[1, 3] = "0";
            paramArr[2, 0] = "IsAdmin";
            paramArr[2, 1] = isAdminStr;
            paramArr[2, 2] = "int";
            paramArr[2, 3] = "0";

            int roleId;
            // roleId is parsed from EditId the same way as in EditBind, so an unparsable value
            // targets roleId 0.
            int.TryParse(EditId.Value, out roleId);
            db.Update("managerRole", paramArr, "roleId =" + roleId);
            db.Close();

            // After saving, the grid is rebound and EditBind rebuilds both trees from the stored
            // row, so the checks shown match what was saved.
            ManagerTreeView.Nodes.Clear();
            Bind();
            EditBind();
            Msg.Text = "管理员组权限定义成功！";
            Msg.Visible = true;

            MsgUpdatePanel.Update();
            ManagerRoleListUpdatePanel.Update();
        }
    }

    protected void ManagerRoleList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string command = e.CommandName;
        string arg = e.CommandArgument.ToString();
        switch (command)
        {
            case "editManagerRole":
                // An empty CssClass shows the edit panel again, undoing the "hide" class set after
                // a delete.
                ManagerRoleEditPanel.CssClass = "";
                EditId.Value = arg;
                EditBind();
                break;
        }
        // The panel is refreshed for every command, including ones the switch does not handle.
        ManagerRoleEditUpdatePanel.Update();
    }

    //勾选已有权限的树节点--递归
    protected void OperNode(TreeNode myTreeNode, TreeView myTreeView, int i, string listStr)
    {
        // At level 0 the roots are matched on their bare value, while deeper levels need the value
        // followed by a comma; for example, child "C_Edit.aspx" is checked when listStr contains
        // "C_Edit.aspx,".
        if (i == 0)
        {
            foreach (TreeNode rootNode in myTreeView.Nodes)
            {
                if (listStr.Contains(rootNode.Value))
                    rootNode.Checked = true;
                if (rootNode.ChildNodes.Count > 0)
                {
                    OperNode(rootNode, myTreeView, 1, listStr);
                }
            }
        }
        else
        {
            foreach (TreeNode childNode in myTreeNode.ChildNodes)
            {
                if (listStr.Contains(childNode.Value + ","))
                    childNode.Checked = true;
                if (childNode.ChildNodes.Count > 0)
                {
                    OperNode(childNode, myTreeView, 1, listStr);
                }
            }
        }
    }

    protected void ManagerRoleEditUpdatePanel_Init(object sender, EventArgs e)
    {
        string jscriptClear = "clearCheckboxTitle();";
        // The fixed key "clearCheckboxTitle" registers the script only once per request, and it
        // runs clearCheckboxTitle() on the client after each panel render.
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "clearCheckboxTitle", jscriptClear, true);
    }
}
