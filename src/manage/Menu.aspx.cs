/*
 * Manages the menu entries for the current site language through a grid with inline edit and
 * delete, plus a form for adding entries. Each entry has an Attributer code, and codes 0 to 5 link
 * the menu row to a companion row in another table. Add_Click creates that companion row,
 * MenuList_RowUpdating keeps its name and file name in step, and MenuList_RowDeleting removes it
 * together with that table's content rows. The choices for location, target and Attributer come
 * from MenuProvider lists bound by key and value. Every change rebinds the grid and refreshes the
 * master page's TopMenuUpdatePanel so the top menu matches.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class manage_Menu : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e){
        // The message is hidden on every request, and handlers show it again only when they report
        // something.
        Msg.Visible = false;
        if (!IsPostBack)
        {
            Bind();
            AddBind();
        }

        // The onclick attributes are added on every request, postbacks included, because ListItem
        // attributes are not kept in view state and would otherwise disappear after the first
        // postback.
        for (int i = 0; i < AttributerList.Items.Count; i++)
        {
            AttributerList.Items[i].Attributes.Add("onclick", "radioAttributer(this)");
        }
    }
    protected void Bind()
    {
        // The add button's state is re-evaluated each time the grid rebinds; Add_Click checks the
        // role again.
        if (!ManagerLogin.ValidateRole("D_Menu.aspx_a"))
        {
            Add.Enabled = false;
        }
        DbFactory df = new DbFactory();
        IDb sql = df.DriverDb();
        sql.Open();
        // Entries are sorted by Location, then OrderId, and MenuId breaks ties between entries
        // with the same order.
        DataTable dt = sql.DataTable("MenuId, MenuName, FileName, Attributer, Location, Href, Target, Encrypt, Show, AddTime,UpTime,OrderId", "menu", string.Format("SiteLanguage={0} ", ManageSiteInfo.SiteLanguage()), "Location ASC, OrderId ASC,MenuId ASC");
        sql.Close();
        MenuList.DataSource = dt;
        MenuList.DataBind();
        // The MenuHrefLanguage label shows the same site language value that filters the query.
        MenuHrefLanguage.Text = ManageSiteInfo.SiteLanguage();
    }
    protected void MenuList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        MenuList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void MenuList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        MenuList.EditIndex = -1;
        Bind();
    }
    protected void MenuList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

        int rowindex = e.RowIndex;
        if (!ManagerLogin.ValidateRole("D_Menu.aspx_c"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        // The first data key of the row is the MenuId, used below as kid.
        string kid = MenuList.DataKeys[rowindex].Values[0].ToString();
        DbFactory df = new DbFactory();
        IDb sql = df.DriverDb();
        sql.Open();
        // The row's hidden field, not a database read, supplies the Attributer that picks which
        // related tables are cleared.
        string Attributer = ((HiddenField)MenuList.Rows[rowindex].FindControl("AttributerHiddenField")).Value;
        // Any Attributer value without a case here deletes only the menu row itself.
        switch (Attributer)
        {
            case "0":
                // The related rows are removed by menuId before the menu row, so no content is
                // left pointing to a deleted menu.
                sql.Delete("SinglePage", string.Format("menuId={0}", kid));
                break;
            case "1":
                sql.Delete("ArticleClass", string.Format("menuId={0}", kid));
                sql.Delete("Article", string.Format("menuId={0}", kid));
                break;
            case "2":
                sql.Delete("picClass", string.Format("menuId={0}", kid));
                sql.Delete("pic", string.Format("menuId={0}", kid));
                break;
            case "3":
                sql.Delete("ProductClass", string.Format("menuId={0}", kid));
                sql.Delete("Product", string.Format("menuId={0}", kid));
                sql.Delete("ProductConfig", string.Format("menuId={0}", kid));
                break;
            case "4":
                sql.Delete("Message", string.Format("menuId={0}", kid));
                sql.Delete("MessageConfig", string.Format("menuId={0}", kid));
                break;
            case "5":
                sql.Delete("Job", string.Format("menuId={0}", kid));
                sql.Delete("Resume", string.Format("menuId={0}", kid));
                sql.Delete("JobConfig", string.Format("menuId={0}", kid));
                break;

        }
        // The menu row is deleted last, after its related tables are cleared.
        sql.Delete("Menu", string.Format("MenuId={0}", kid));
        sql.Close();
        Bind();
        Msg.Text = "栏目删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
        //更新顶部菜单
        UpdatePanel MenuUpdatePanel = (UpdatePanel)Page.Master.FindControl("TopMenuUpdatePanel");
        MenuUpdatePanel.Update();


    }
    protected void MenuList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        MenuList.EditIndex = e.NewEditIndex;
        Bind();
    }
    protected void MenuList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        int rowindex = e.RowIndex;
        if (!ManagerLogin.ValidateRole("D_Menu.aspx_b"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        // Cells 0, 1, 5, 6 and 8 are reached by position, so these casts depend on the column
        // order in the markup.
        string OrderId = ((TextBox)MenuList.Rows[rowindex].Cells[0].Controls[0]).Text.ToString();
        string MenuName = ((TextBox)MenuList.Rows[rowindex].Cells[1].Controls[0]).Text.ToString();
        string FileName = ((TextBox)MenuList.Rows[rowindex].FindControl("FileName")).Text.ToString();
        string Href = ((TextBox)MenuList.Rows[rowindex].Cells[8].Controls[0]).Text.ToString();
        // Encrypt and Show are saved as the strings "True" or "False" from Checked.ToString(),
        // with the type Bit.
        string Encrypt = ((CheckBox)MenuList.Rows[rowindex].Cells[5].Controls[0]).Checked.ToString();
        string Show = ((CheckBox)MenuList.Rows[rowindex].Cells[6].Controls[0]).Checked.ToString();
        string Target = ((DropDownList)MenuList.Rows[rowindex].FindControl("TargetList")).SelectedValue.ToString();
        string Location = ((DropDownList)MenuList.Rows[rowindex].FindControl("LocationList")).SelectedValue.ToString();

        DbFactory df = new DbFactory();
        IDb sql = df.DriverDb();
        sql.Open();
        try
        {
            // Attributer and SiteLanguage are not part of this record, so editing can never change
            // an entry's type or language.
            string[,] record = {{"MenuName",MenuName,"NVarChar","0"},
                                  {"FileName",FileName,"NVarChar","32"},
                                  {"OrderId",OrderId,"Int","0"},
                                  {"Href",Href,"NvarChar","0"},        
                                  {"Encrypt",Encrypt,"Bit","0"},
                                  {"Show",Show,"Bit","0"},
                                  {"Target",Target,"Nvarchar","32"},
                                  {"Location",Location,"Nvarchar","32"},
                                  {"UpTime",System.DateTime.Now.ToString(),"DateTime","0"}
            };
            string kid = MenuList.DataKeys[rowindex].Values[0].ToString();
            string where = string.Format("MenuId={0}", kid);
            sql.Update("menu", record, where);
            // The same hidden Attributer value decides which companion row gets the new name and
            // file name.
            string Attributer = ((HiddenField)MenuList.Rows[rowindex].FindControl("AttributerHiddenField")).Value;
            switch (Attributer)
            {
                case "0":
                    string[,] singlePageRecord = {
                                               {"Title",MenuName,"NVarChar","0"},
                                               {"FileName",FileName,"NVarChar","32"}
                                           };
                    where = string.Format("MenuId={0} AND ParentId=0", kid);
                    // For Attributer 0 to 3, only the companion row with ParentId=0 is renamed;
                    // rows below it keep their own names.
                    sql.Update("singlePage", singlePageRecord, where);
                    break;
                case "1":
                    string[,] articleClassRecord = {
                                               {"ClassName",MenuName,"NVarChar","0"},
                                               {"FileName",FileName,"NVarChar","32"}
                                           };
                    where = string.Format("MenuId={0} AND ParentId=0", kid);
                    sql.Update("articleClass", articleClassRecord, where);

                    break;
                case "2":
                    string[,] picClassRecord = {
                                               {"ClassName",MenuName,"NVarChar","0"},
                                               {"FileName",FileName,"NVarChar","32"}
                                           };
                    where = string.Format("MenuId={0} AND ParentId=0", kid);
                    sql.Update("picClass", picClassRecord, where);
                    break;
                case "3":
                    string[,] productClassRecord = {
                                               {"ClassName",MenuName,"NVarChar","0"},
                                               {"FileName",FileName,"NVarChar","32"}
                                           };
                    where = string.Format("MenuId={0} AND ParentId=0", kid);
                    sql.Update("productClass", productClassRecord, where);
                    break;
                case "4":
                    string[,] messageRecord = {
                                               {"MenuName",MenuName,"NVarChar","0"},
                                               {"FileName",FileName,"NVarChar","32"}
                                           };
                    where = string.Format("MenuId={0}", kid);
                    // The message and job config rows are matched by MenuId alone, with no
                    // ParentId condition.
                    sql.Update("messageConfig", messageRecord, where);
                    break;
                case "5":
                    string[,] jobRecord = {
                                               {"MenuName",MenuName,"NVarChar","0"},
                                               {"FileName",FileName,"NVarChar","32"}
                                           };
                    where = string.Format("MenuId={0}", kid);
                    sql.Update("JobConfig", jobRecord, where);
                    break;
            }
        }
        finally
        {
            // The connection closes even when an update throws; in that case the success message
            // and the rebind below are skipped.
            sql.Close();
        }
        Msg.Text = "栏目编辑成功！";
        Msg.Visible = true;
        // Edit mode ends before the rebind, so the grid redraws in display mode.
        MenuList.EditIndex = -1;
        Bind();
        MsgUpdatePanel.Update();
        //更新顶部菜单
        UpdatePanel MenuUpdatePanel = (UpdatePanel)Page.Master.FindControl("TopMenuUpdatePanel");
        MenuUpdatePanel.Update();
    }
    protected void MenuList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        DropDownList target = (DropDownList)e.Row.FindControl("TargetList");
        DropDownList location = (DropDownList)e.Row.FindControl("LocationList");
        // Mono's FindControl goes on to the containers above the row, where the add form has its own TargetList.
        if (target != null && target.NamingContainer == e.Row)
        {
            // Each edit row builds its own MenuProvider lists, and the add form's lists are filled
            // separately in AddBind.
            MenuProvider mp = new MenuProvider();
            target.DataSource = mp.Target;
            target.DataValueField = "key";
            target.DataTextField = "value";
            target.DataBind();
            location.DataSource = mp.Location;
            location.DataValueField = "key";
            location.DataTextField = "value";
            location.DataBind();

            // The saved Target and Location values are restored from hidden fields. Each value
            // must be one of the MenuProvider keys, because setting SelectedValue to a value not
            // in the list throws.
            target.SelectedValue = ((HiddenField)e.Row.FindControl("TargetHiddenField")).Value;
            location.SelectedValue = ((HiddenField)e.Row.FindControl("LocationHiddenField")).Value;
            string Attributer = ((HiddenField)e.Row.FindControl("AttributerHiddenField")).Value;
            // For Attributer 901 the two checkboxes in cells 5 and 6 are hidden. For every other
            // value the Href textbox in cell 8 is hidden, so Href can be edited only for 901
            // entries.
            if (Attributer == "901")
            {
                ((CheckBox)e.Row.Cells[5].Controls[0]).Visible = false;
                ((CheckBox)e.Row.Cells[6].Controls[0]).Visible = false;
            }
            else
            {
                ((TextBox)e.Row.Cells[8].Controls[0]).Visible = false;
            }

        }
        Button EditBt = (Button)e.Row.FindControl("EditBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        // EditBt marks a row in display mode. DelBt is assumed to be in the same row, so it has no
        // separate null check.
        if (EditBt != null)
        {
            if (!ManagerLogin.ValidateRole("D_Menu.aspx_b"))
            {
                EditBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("D_Menu.aspx_c"))
            {
                DelBt.Enabled = false;
            }
        }
    }
    protected void MenuListCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // MenuList.EditIndex supplies the id of the row being edited. This validator is only
        // meaningful while a row is in edit mode, because an index of -1 would fail here.
        string kid = MenuList.DataKeys[MenuList.EditIndex].Values[0].ToString();
        DbFactory df = new DbFactory();
        IDb sql = df.DriverDb();
        sql.Open();
        // The edited entry's own MenuId is excluded, so keeping its current file name passes. The
        // check covers all languages, because there is no SiteLanguage filter.
        int num = sql.Scalar("count(FileName)", "menu", string.Format("FileName='{0}' AND MenuId<>{1}", args.Value.ToString().Replace("'", "''"), kid));
        sql.Close();
        if (num > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    protected void Add_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            if (!ManagerLogin.ValidateRole("D_Menu.aspx_a"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            string menuName = MenuName.Text.ToString();
            string fileName = FileName.Text.ToString();
            string Location = LocationList.SelectedItem.Value.ToString();
            // SelectedItem is read without a null check, so LocationList, AttributerList, Encrypt,
            // Show and TargetList must each have a selection; only TargetList is preset in
            // AddBind.
            string Attributer = AttributerList.SelectedItem.Value.ToString();
            string href = Href.Text.ToString();
            string encrypt = Encrypt.SelectedItem.Value.ToString();
            string show = Show.SelectedItem.Value.ToString();
            string Target = TargetList.SelectedItem.Value.ToString();
            DbFactory df = new DbFactory();
            IDb sql = df.DriverDb();
            sql.Open();
            try
            {
                // OrderId is passed exactly as typed with the type int. SiteLanguage ties the new
                // entry to the language whose list Bind shows.
                string[,] record = {{"MenuName",menuName,"NVarChar","0"},
                                  {"FileName",fileName,"NVarChar","32"},
                                  {"Location",Location,"int","0"},
                                  {"Attributer",Attributer,"int","0"},
                                  {"Href",href,"NvarChar","0"},
                                  {"Encrypt",encrypt,"int","0"},
                                  {"Show",show,"int","0"},
                                  {"Target",Target,"Nvarchar","32"},
                                  {"OrderId",OrderId.Text,"int","0"},
                                  {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"},
            };
                sql.Insert("menu", record);
                // The new MenuId is found again by file name right after the insert. This depends
                // on FileName being unique in menu, which FileNameCustomValidator checks before
                // IsValid passes.
                DataRow dr = sql.TopRow("menuId", "menu", string.Format("FileName='{0}'", fileName.Replace("'", "''")), "");
                string MenuId = dr[0].ToString();
                switch (Attributer)
                {
                    case "0":
                        // Each companion row copies the menu's name and file name and stores the
                        // new MenuId; a single page starts with empty content.
                        string[,] singlePageRecord = {{"Title",menuName,"NVarChar","0"},
                                               {"FileName",fileName,"NVarChar","0"},
                                               {"MenuId",MenuId,"int","0"},
                                               {"PageContent","","NVarChar","0"},
                                               {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                           };
                        sql.Insert("SinglePage", singlePageRecord);
                        break;
                    case "1":
                        string[,] articleClassRecord = {{"ClassName",menuName,"NVarChar","0"},
                                               {"FileName",fileName,"NVarChar","0"},
                                               {"MenuId",MenuId,"int","0"},
                                               {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                           };
                        sql.Insert("ArticleClass", articleClassRecord);
                        break;
                    case "2":
                        string[,] picClassRecord= {{"ClassName",menuName,"NVarChar","0"},
                                               {"FileName",fileName,"NVarChar","32"},
                                               {"MenuId",MenuId,"int","0"},
                                               {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                           };
                        sql.Insert("PicClass", picClassRecord);
                        break;
                    case "3":
                        string[,] productClassRecord = {{"ClassName",menuName,"NVarChar","0"},
                                               {"FileName",fileName,"NVarChar","32"},
                                               {"MenuId",MenuId,"int","0"},
                                               {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                           };
                        sql.Insert("ProductClass", productClassRecord);
                        // Product entries also get a ProductConfig row keyed only by MenuId, and
                        // MenuList_RowDeleting removes it as well.
                        string[,] productConfigRecord = {{"MenuId",MenuId,"int","0"}
                                           };
                        sql.Insert("ProductConfig", productConfigRecord);
                        break;
                    case "4":
                        string[,] messageRecord = {{"MenuName",menuName,"NVarChar","0"},
                                               {"FileName",fileName,"NVarChar","32"},
                                               {"MenuId",MenuId,"int","0"},
                                               {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                           };
                        sql.Insert("MessageConfig", messageRecord);
                        break;
                    case "5":
                        string[,] jobRecord = {{"MenuName",menuName,"NVarChar","0"},
                                               {"FileName",fileName,"NVarChar","32"},
                                               {"MenuId",MenuId,"int","0"},
                                               {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                           };
                        sql.Insert("jobConfig", jobRecord);
                        break;

                }
            }
            finally
            {
                // The connection closes even if an insert throws; a failure after the menu insert
                // leaves that menu row without its companion row.
                sql.Close();
            }
            Msg.Text = "栏目添加成功！";
            Msg.Visible = true;
            // Attributer, location, name, Href and file name are reset. Target, OrderId, Encrypt
            // and Show keep the values just used.
            AttributerList.SelectedIndex = -1;
            LocationList.SelectedIndex = -1;
            MenuName.Text = "";
            Href.Text = "";
            FileName.Text = "";
            Bind();
            MsgUpdatePanel.Update();
            MenuListUpdatePanel.Update();
            //更新顶部菜单
            UpdatePanel MenuUpdatePanel = (UpdatePanel)Page.Master.FindControl("TopMenuUpdatePanel");
            MenuUpdatePanel.Update();
        }

    }
    /// <summary>
    /// Fills the add form's lists, and Page_Load calls it only on the first load, so after that the
    /// lists and their choices come from view state.
    /// </summary>
    protected void AddBind()
    {
        MenuProvider mp = new MenuProvider();
        LocationList.DataSource = mp.Location;
        LocationList.DataValueField = "key";
        LocationList.DataTextField = "value";
        LocationList.DataBind();
        SortedList Attributer;
        Attributer = mp.Attributer;
        AttributerList.DataSource = Attributer;
        AttributerList.DataValueField = "key";
        AttributerList.DataTextField = "value";
        AttributerList.DataBind();
        TargetList.DataSource = mp.Target;
        TargetList.DataValueField = "key";
        TargetList.DataTextField = "value";
        TargetList.DataBind();
        // This preselects the second target entry, so mp.Target must have at least two entries.
        TargetList.SelectedIndex = 1;
    }
    /// <summary>
    /// Used by the add form: any existing menu with the same file name makes the value invalid, in
    /// any language and with no entry excluded.
    /// </summary>
    protected void FileNameCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        DbFactory df = new DbFactory();
        IDb sql = df.DriverDb();
        sql.Open();
        int num = sql.Scalar("count(FileName)", "menu", string.Format("FileName='{0}'", args.Value.ToString().Replace("'", "''")));
        sql.Close();
        if (num > 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    protected void MenuAddUpdatePanel_Init(object sender, EventArgs e)
    {
        // Registered on the page under the key MenuAddHrefSet, so the same script is added at most
        // once per response; MenuAddHrefSet itself is client script defined outside this class.
        string scriptset = @"MenuAddHrefSet();";
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "MenuAddHrefSet", scriptset, true);
    }
}
