/*
 * Runs an admin page that lists, searches, adds, edits and deletes the products of the current
 * menu, with permissions checked per product class. Bind is the central refresh: it reads the
 * class tree, the product grid and the attribute configuration, and every handler calls it after
 * changing data. The hidden fields IsSearch, AttributeNum and EditId carry state between
 * postbacks. RowCommand fills the shared form for add or edit, and Save_Click later reads that
 * form back, so the grid command must run before the save. Grid rows and the save paths build role
 * strings of the form "3_" + class id + "_a", "_b" or "_c" for edit, delete and add.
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

public partial class manage_ProductList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The message label is hidden on every request, so a message from an earlier action does
        // not stay on screen; each handler that reports something sets it visible again.
        this.Msg.Visible = false;

        // Bind is called here only on the first load; postback handlers call it themselves after
        // they change data or paging.
        if (!IsPostBack)
        {
            Bind();
        }
    }
    /// <summary>
    /// Rebuilds the grid, both class dropdowns and the attribute labels from the database, using
    /// IsSearch to choose between the whole menu and a filtered search.
    /// </summary>
    protected void Bind()
    {
        string MenuId = ManageSiteInfo.GetMenuId();
        string MenuNameText = ManageSiteInfo.GetMenuName();
        // Without a menu id nothing can be scoped, so the manager is logged out and nothing is
        // bound.
        if (MenuId == null)
        {
            ManagerLogin.Out();
            return;
        }

        SearchMenuName.Text = MenuNameText;
        MenuName.Text = MenuNameText;

        DbFactory DbFactoryObject = new DbFactory();
        IDb db = DbFactoryObject.DriverDb();
        db.Open();
        // The class table is read once and used both to expand the searched class into its
        // descendants and to build the indented class dropdowns.
        DataTable ProductClassTable = db.DataTable("OrderId,ClassName,FileName,ParentId,ProductClassId", "ProductClass", "MenuId=" + MenuId, "OrderId ASC");



        string ProductClassId;
        string ProductClassIdList;
        string Sql;
        string Keys;

        if (IsSearch.Value == "1")
        {
            int SearchClassId;
            // If the selected value does not parse, TryParse leaves SearchClassId at 0, and that 0
            // is what gets expanded.
            int.TryParse(SearchClassList.SelectedValue.ToString(), out SearchClassId);
            ProductClassId = SearchClassId.ToString();
            // The result is placed inside IN(...), so it has to be a comma-separated list of class
            // ids.
            ProductClassIdList = Function.ChildIdList(ProductClassTable, "ProductClassId", "ParentId", ProductClassId, true);
            Sql = "MenuId=" + MenuId + " AND ProductClassId IN(" + ProductClassIdList + ")";
            Keys = SearchKey.Text;

            if (Keys != "" & Keys != null)
            {
                // Doubling single quotes keeps a keyword such as O'Neil inside the quoted LIKE
                // literal: it becomes O''Neil.
                Keys = Keys.Replace("'", "''");
                Sql = Sql + " AND ( ProductName LIKE '%" + Keys + "%' OR  ProductName LIKE '%" + Keys + "%' OR  ProductNumber LIKE '%" + Keys + "%' OR  ProductShortContent LIKE '%" + Keys + "%' OR  ProductContent LIKE '%" + Keys + "%')";
            }

        }
        else
        {
            // Outside a search, every product of the menu is listed.
            Sql = "MenuId=" + MenuId;
        }



        // Rows are grouped by class, then by manual order, with the newest additions first among
        // rows with equal order.
        DataTable ProductListTable = db.DataTable("ProductClassId,ClassName,ProductId,ProductName,PicPathSmall,PicPathBig,AddTime", "ProductList", Sql, "ProductClassId ASC,OrderId ASC,AddTime DESC");

        ProductList.DataSource = ProductListTable;
        ProductList.DataBind();

        // The column is added before cloning so that the clone, which PopulateTable fills, also
        // has ClassNameText for the dropdowns to display.
        ProductClassTable.Columns.Add("ClassNameText");
        DataTable ProductClassClone = ProductClassTable.Clone();
        Function.PopulateTable(ProductClassTable, ProductClassClone, "ClassName", "ProductClassId", "ParentId", 0, 0);

        // The search dropdown is bound only on the first load, so the class the user picked
        // survives later postbacks and Bind calls.
        if (!IsPostBack)
        {
            SearchClassList.DataSource = ProductClassClone;
            SearchClassList.DataTextField = "ClassNameText";
            SearchClassList.DataValueField = "ProductClassId";
            SearchClassList.DataBind();
        }


        // The form dropdown is rebound on every call, which resets its selection; the edit path of
        // Save_Click selects the class again after calling Bind.
        ProductClassList.DataSource = ProductClassClone;
        ProductClassList.DataTextField = "ClassNameText";
        ProductClassList.DataValueField = "ProductClassId";
        ProductClassList.DataBind();

        //属性绑定
        DataRow configRow = db.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", "MenuId=" + MenuId, "");

        // The configuration row is already in memory, so closing the connection before reading it
        // is fine.
        db.Close();
        int anum = System.Convert.ToInt32((string)configRow["AttributeNum"]);
        // The count is kept in a hidden field so Save_Click and AttributeValidator know how many
        // attribute boxes are in use without querying again.
        AttributeNum.Value = anum.ToString();
        for (int i = 0; i < anum; i++)
        {
            string AttributeField = (string)configRow["Attribute" + i.ToString()];
            string LabelName = "AttributeName" + i.ToString();
            // The labels AttributeName0, AttributeName1 and so on share a parent, so each one is
            // found by name through AttributeName0's parent.
            Label alabel = (Label)AttributeName0.Parent.FindControl(LabelName);
            if (AttributeField != null)
            {
                alabel.Text = AttributeField;
            }
        }

        // The add form defaults its time to now, so every Bind, including the ones after a save,
        // resets it.
        AddTime.Text = DateTime.Now.ToString();






    }
    /// <summary>
    /// The grid keeps no data between postbacks, so after the page index changes the rows must be
    /// read again through Bind.
    /// </summary>
    protected void ProductList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        ProductList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void ProductList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {

    }
    protected void ProductList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Values[1] of the data keys is the product's class id and Values[0] is its product id;
        // delete needs the "_b" right on that class.
        int Index = e.RowIndex;
        if (!ManagerLogin.ValidateRole("3_" + ProductList.DataKeys[Index].Values[1].ToString() + "_b"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        string Id = ProductList.DataKeys[Index].Values[0].ToString();
        int DeleteProductId;
        // A key that does not parse gives 0, so the delete then targets ProductId=0.
        int.TryParse(Id, out DeleteProductId);

        DbFactory DbFactoryObject = new DbFactory();
        IDb db = DbFactoryObject.DriverDb();
        db.Open();
        db.Delete("Product", "ProductId=" + DeleteProductId.ToString());
        db.Close();
        // The grid is rebound so the deleted row disappears, and both panels are updated so the
        // partial postback shows the message and the new list.
        Bind();
        Msg.Text = "产品删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
        ProductListUpdatePanel.Update();

    }
    protected void ProductList_RowEditing(object sender, GridViewEditEventArgs e)
    {

    }
    protected void ProductList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {


    }
    protected void Search_Click(object sender, EventArgs e)
    {
        // The flag stays "1" in the hidden field, so later paging keeps the search filter until a
        // save sets it back to "0".
        IsSearch.Value = "1";
        Bind();

    }
    protected void ProductList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Data keys hold only the current page, so the absolute item index is made page-relative:
        // with PageSize 10 on page index 2, item 23 maps to key 3. Header and footer rows have a
        // negative DataItemIndex and are skipped.
        int Index = e.Row.DataItemIndex - ProductList.PageIndex * ProductList.PageSize;
        if (Index < 0)
        {

            return;
        }

        string ProductClassId = ProductList.DataKeys[Index].Values[1].ToString();
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        Button EditBt = (Button)e.Row.FindControl("EditBt");

        // EditBt is checked only inside the DelBt test, so rows with a delete button are expected
        // to have an edit button too.
        if (DelBt != null)
        {
            if (!ManagerLogin.ValidateRole("3_" + ProductClassId + "_b"))
            {
                DelBt.Enabled = false;
            }
            if (!ManagerLogin.ValidateRole("3_" + ProductClassId + "_a"))
            {
                EditBt.Enabled = false;
            }
        }
    }
    /// <summary>
    /// Saves the shared form either as a new product or as an update to the product in EditId,
    /// depending on SaveType, which the grid command set when it filled the form.
    /// </summary>
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string saveType = SaveType.Text.Trim();
            string MenuId = ManageSiteInfo.GetMenuId();


            // All 15 attribute columns are always written; slots beyond the configured count get a
            // single space instead of user input.
            string[] Attribute = new string[15];
            for (int i = 0; i < 15; i++)
            {
                TextBox Atext = (TextBox)Attribute0.Parent.FindControl("Attribute" + i.ToString());
                if (i < System.Convert.ToInt32(AttributeNum.Value))
                {
                    Attribute[i] = Atext.Text;
                }
                else
                {
                    Attribute[i] = " ";
                }
            }

            // This compares against the text written by the addProduct command; any other value is
            // treated as an edit.
            if (saveType == "添加")
            {
                // Adding needs the "_c" right on the class chosen in the form.
                if (!ManagerLogin.ValidateRole("3_" + ProductClassList.SelectedValue + "_c"))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    MsgUpdatePanel.Update();
                    return;

                }


                // The picture paths come from hidden fields and are copied into the preview links,
                // which then supply the stored values.
                PicSmallHyperLink.NavigateUrl = PicSmall.Value;
                PicBigHyperLink.NavigateUrl = PicBig.Value;



                DbFactory DbFactoryObject = new DbFactory();
                IDb db = DbFactoryObject.DriverDb();
                db.Open();
                string[,] arr;
                // Each row holds the column name, the value, the type name, and a fourth field
                // that is 32 for ProductNumber and 0 everywhere else.
                arr = new string[,]{
            {"PicPathSmall",PicSmallHyperLink.NavigateUrl,"NvarChar","0"},
            {"PicPathBig",PicBigHyperLink.NavigateUrl,"NVarChar","0"},
            {"Attribute0",Attribute[0],"NVarChar","0"},
            {"Attribute1",Attribute[1],"NVarChar","0"},
            {"Attribute2",Attribute[2],"NVarChar","0"},
            {"Attribute3",Attribute[3],"NVarChar","0"},
            {"Attribute4",Attribute[4],"NVarChar","0"},
            {"Attribute5",Attribute[5],"NVarChar","0"},
            {"Attribute6",Attribute[6],"NVarChar","0"},
            {"Attribute7",Attribute[7],"NVarChar","0"},
            {"Attribute8",Attribute[8],"NVarChar","0"},
            {"Attribute9",Attribute[9],"NVarChar","0"},
            {"Attribute10",Attribute[10],"NVarChar","0"},
            {"Attribute11",Attribute[11],"NVarChar","0"},
            {"Attribute12",Attribute[12],"NVarChar","0"},
            {"Attribute13",Attribute[13],"NVarChar","0"},
            {"Attribute14",Attribute[14],"NVarChar","0"},
            {"ProductClassId",ProductClassList.SelectedValue.ToString(),"int","0"},
            {"ProductName",ProductName.Text,"NVarChar","0"},
            {"ProductNumber",ProductNumber.Text,"NVarChar","32"},
            {"price",Price.Text,"money","0"},
            {"ProductShortContent",ProductShortContent.Text,"NVarChar","0"},
            {"ProductContent",ProductContent.Value.ToString(),"NText","0"},

            {"MenuId",ManageSiteInfo.GetMenuId(),"int","0"},
            {"AddTime",AddTime.Text,"DateTime","0"},
            {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
            };

                db.Insert("Product", arr);

                db.Close();

                Msg.Text = "产品添加成功！";
                Msg.Visible = true;
                // After a successful add, the form is cleared, but only for the attribute boxes in
                // use, so the next product starts empty.
                ProductName.Text = "";
                ProductShortContent.Text = "";
                ProductContent.Value = "";
                ProductNumber.Text = "";
                Price.Text = "";

                for (int j = 0; j < System.Convert.ToInt32(AttributeNum.Value); j++)
                {
                    TextBox Atext = (TextBox)Attribute0.Parent.FindControl("Attribute" + j.ToString());
                    Atext.Text = "";

                }

                AddTime.Text = DateTime.Now.ToString();

                // Resetting the search flag makes the following Bind list the whole menu, so the
                // new product is visible.
                IsSearch.Value = "0";
                Bind();

            }
            else
            {
                // The product id comes from the hidden field that the editProduct command filled;
                // a value that does not parse gives 0.
                int EditProductId;
                int.TryParse(this.EditId.Value, out EditProductId);
                //编辑权限按所选类别及产品原有的类别判断
                IDb ClassDb = new DbFactory().DriverDb();
                ClassDb.Open();
                int EditClassId = ClassDb.Scalar("ProductClassId", "Product", "ProductId=" + EditProductId.ToString());
                ClassDb.Close();
                // Editing needs the "_a" right on both the newly chosen class and the class stored
                // now, so moving a product between classes requires rights on both. On failure,
                // Save is also disabled.
                if (!ManagerLogin.ValidateRole("3_" + ProductClassList.SelectedValue + "_a") || !ManagerLogin.ValidateRole("3_" + EditClassId.ToString() + "_a"))
                {
                    Msg.CssClass = "errorMsg";
                    Msg.Text = "您无此权限";
                    Msg.Visible = true;
                    Save.Enabled = false;
                    MsgUpdatePanel.Update();
                    return;

                }




                PicSmallHyperLink.NavigateUrl = PicSmall.Value;
                PicBigHyperLink.NavigateUrl = PicBig.Value;




                // The class and time are captured before Bind, because Bind rebinds the class
                // dropdown and overwrites AddTime with the current time; both are restored
                // afterwards.
                string ProductClassId = ProductClassList.SelectedValue.ToString();
                string SAddTime = AddTime.Text.ToString();

                DbFactory DbFactoryObject = new DbFactory();
                IDb db = DbFactoryObject.DriverDb();
                db.Open();
                string[,] arr;
                arr = new string[,]{
            {"PicPathSmall",PicSmallHyperLink.NavigateUrl,"NvarChar","0"},
            {"PicPathBig",PicBigHyperLink.NavigateUrl,"NVarChar","0"},

            {"Attribute0",Attribute[0],"NVarChar","0"},
            {"Attribute1",Attribute[1],"NVarChar","0"},
            {"Attribute2",Attribute[2],"NVarChar","0"},
            {"Attribute3",Attribute[3],"NVarChar","0"},
            {"Attribute4",Attribute[4],"NVarChar","0"},
            {"Attribute5",Attribute[5],"NVarChar","0"},
            {"Attribute6",Attribute[6],"NVarChar","0"},
            {"Attribute7",Attribute[7],"NVarChar","0"},
            {"Attribute8",Attribute[8],"NVarChar","0"},
            {"Attribute9",Attribute[9],"NVarChar","0"},
            {"Attribute10",Attribute[10],"NVarChar","0"},
            {"Attribute11",Attribute[11],"NVarChar","0"},
            {"Attribute12",Attribute[12],"NVarChar","0"},
            {"Attribute13",Attribute[13],"NVarChar","0"},
            {"Attribute14",Attribute[14],"NVarChar","0"},

            {"ProductName",ProductName.Text,"NVarChar","0"},
            {"ProductNumber",ProductNumber.Text,"NVarChar","32"},
            {"price",Price.Text,"money","0"},
            {"ProductShortContent",ProductShortContent.Text.ToString(),"NVarChar","0"},
            {"AddTime",SAddTime,"DateTime","0"},
            {"ProductClassId",ProductClassId,"int","0"},
            {"ProductContent",ProductContent.Value.ToString(),"NText","0"}
            };

                // The update leaves out MenuId and SiteLanguage, so those keep the values set when
                // the product was added.
                db.Update("Product", arr, "ProductId =" + EditProductId.ToString());


                db.Close();

                Msg.Text = "产品更新成功！";
                Msg.Visible = true;


                IsSearch.Value = "0";
                Bind();
                ProductClassList.SelectedValue = ProductClassId;
                AddTime.Text = SAddTime;



            }

            MsgUpdatePanel.Update();
            ProductListUpdatePanel.Update();

        }

    }
    /// <summary>
    /// Fails validation when any in-use attribute box is blank after trimming, and lists the labels
    /// of the blank boxes in the error message. For example, with two attributes and only the
    /// second, labelled Size, empty, the message ends with "Size ".
    /// </summary>
    protected void AttributeValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {

        int anum = System.Convert.ToInt32(AttributeNum.Value);
        string errTag = "";
        bool isValid = true;
        for (int i = 0; i < anum; i++)
        {
            Label alabel = (Label)AttributeName0.Parent.FindControl("AttributeName" + i.ToString());
            TextBox atextbox = (TextBox)AttributeName0.Parent.FindControl("Attribute" + i.ToString());
            // Because of Trim, the single-space padding written by the addProduct command counts
            // as empty, so the user still has to fill every in-use box.
            string atext = atextbox.Text.Trim();

            if (atext == null | atext == "")
            {
                errTag = errTag + alabel.Text + " ";
                isValid = false;
            }
        }

        AttributeValidator.ErrorMessage = "必须填写: " + errTag;
        args.IsValid = isValid;
    }
    protected void TimeCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            // Convert.ToDateTime throws on text it cannot parse, and the catch turns that into a
            // failed validation.
            System.Convert.ToDateTime(AddTime.Text);
            args.IsValid = true;
        }
        catch
        {
            args.IsValid = false;
        }
    }
    /// <summary>
    /// Prepares the shared form: addProduct clears it for a new entry, editProduct loads the
    /// product named by the command argument. Any other command changes nothing but still refreshes
    /// the form panel.
    /// </summary>
    protected void ProductList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string MenuId = ManageSiteInfo.GetMenuId();
        string command = e.CommandName;
        string arg = e.CommandArgument.ToString();

        switch (command)
        {
            case "addProduct":
                SaveType.Text = "添加";
                Save.Text = "添加产品";
                ProductName.Text = "";
                ProductShortContent.Text = "";
                ProductContent.Value = "";
                ProductNumber.Text = "";
                Price.Text = "";
                // The hidden picture fields get a placeholder value, and the picture validators
                // are turned on, so an add requires new uploads.
                PicSmall.Value = "无";
                PicBig.Value = "无";
                PicSmallEditSpan.Visible = false;
                PicBigEditSpan.Visible = false;
                PicSmallHyperLink.Visible = false;
                PicBigHyperLink.Visible = false;
                PicSmallCustomValidator.Enabled = true;
                PicBigCustomValidator.Enabled = true;


                // All 15 boxes get a single space, which matches the padding Save_Click writes for
                // unused slots.
                for (int i = 0; i < 15; i++)
                {
                    TextBox Atext = (TextBox)(Attribute0.Parent.FindControl("Attribute" + i.ToString()));
                    Atext.Text = " ";
                }



                break;
            case "editProduct":
                SaveType.Text = "编辑";
                Save.Text = "编辑产品";
                PicSmallEditSpan.Visible = true;
                PicBigEditSpan.Visible = true;
                PicSmallHyperLink.Visible = true;
                PicBigHyperLink.Visible = true;
                // Edit keeps the stored picture paths unless they are replaced, so the upload
                // validators are turned off.
                PicSmallCustomValidator.Enabled = false;
                PicBigCustomValidator.Enabled = false;

                int ArgProductId;
                int.TryParse(arg, out ArgProductId);
                // The id is stored in a hidden field so that Save_Click on a later postback knows
                // which product to update.
                EditId.Value = ArgProductId.ToString();
                DbFactory DbFactoryObject = new DbFactory();
                IDb db = DbFactoryObject.DriverDb();
                db.Open();
                DataRow productRow = db.TopRow("ProductName,Price,ProductNumber,ProductClassId,ProductId,ProductContent,ProductShortContent,PicPathSmall,PicPathBig,AddTime,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "Product", "ProductId=" + ArgProductId.ToString(), "");
                DataRow configRow = db.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", "MenuId=" + MenuId, "");
                db.Close();

                //属性添加
                int anum = System.Convert.ToInt32((string)configRow["AttributeNum"]);
                AttributeNum.Value = anum.ToString();
                for (int i = 0; i < anum; i++)
                {
                    string LabelField = (string)configRow["Attribute" + i.ToString()];
                    string field = (string)productRow["Attribute" + i.ToString()];
                    string LabelName = "AttributeName" + i.ToString();
                    Label alabel = (Label)AttributeName0.Parent.FindControl(LabelName);
                    TextBox atext = (TextBox)AttributeName0.Parent.FindControl("Attribute" + i.ToString());
                    // A label and its value are filled only when both the configuration name and
                    // the product's value are present.
                    if (LabelField != null & field != null)
                    {
                        alabel.Text = LabelField;
                        atext.Text = field;
                    }

                }
                ProductNumber.Text = (string)productRow["ProductNumber"];
                Price.Text = (string)productRow["Price"];
                ProductName.Text = (string)productRow["ProductName"];
                ProductShortContent.Text = (string)productRow["ProductShortContent"];
                ProductContent.Value = (string)productRow["ProductContent"];
                AddTime.Text = (string)productRow["AddTime"];
                // The class dropdown is selected from the stored product, and Save_Click later
                // checks edit rights against this selection.
                ProductClassList.SelectedValue = (string)productRow["ProductClassId"];
                PicBigHyperLink.NavigateUrl = (string)productRow["PicPathBig"];
                PicSmallHyperLink.NavigateUrl = (string)productRow["PicPathSmall"];
                // The hidden fields keep the current paths, so saving without a new upload writes
                // back the same pictures.
                PicSmall.Value = (string)productRow["PicPathSmall"];
                PicBig.Value = (string)productRow["PicPathBig"];

                break;



        }

        // The form panel is refreshed for every command, so the form shows the new state after a
        // partial postback.
        ProductSaveUpdatePanel.Update();

    }
    protected void ProductSaveUpdatePanel_Init(object sender, EventArgs e)
    {
        string showattributeTrLabelJs = "attributeTrLabelShow();";
        // Registers a startup script that calls the client function attributeTrLabelShow; the
        // fixed key means registering it again does not add a duplicate.
        ScriptManager.RegisterStartupScript(this.Page, typeof(System.Web.UI.Page), "attributeTrLabelShow", showattributeTrLabelJs, true);

    }
}
