/*
 * Maintains the delivery methods for the current site language. The grid lists rows not marked
 * deleted, and one shared form either adds a method or edits one. RowCommand switches the form's
 * mode by writing the SaveType text and, for edits, storing the id in EditId; Save_Click reads
 * both back to choose insert or update. Deleting only sets IsDel. Every write requires the role
 * key "m" + menu id + "_g", and Bind uses the same key to disable the grid and the Save button.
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

public partial class manage_DeliveryConfig : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Msg is hidden on every request, so it shows only when a handler sets it during this
        // postback.
        Msg.Visible = false;
        if (!this.IsPostBack)
        {
            this.Bind();
        }
    }

    protected void Bind()
    {
        String MenuId = ManageSiteInfo.GetMenuId();

        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // Rows with IsDel set are filtered out here; this is what hides soft-deleted methods.
        // Newest ids come first.
        String where = String.Format("SiteLanguage={0} AND IsDel=0",ManageSiteInfo.SiteLanguage());
        DataTable dt = db.DataTable("DeliveryId,DeliveryName,DeliveryMoney", "Delivery", where, "DeliveryId DESC");
        db.Close();

        this.DeliveryList.DataSource = dt;
        this.DeliveryList.DataBind();

        // The controls are disabled on every bind without the role, and each handler also repeats
        // the check before writing.
        if (!ManagerLogin.ValidateRole("m" + MenuId + "_g"))
        {
            this.DeliveryList.Enabled = false;
            this.Save.Enabled = false;
        }
    }

    protected void DeliveryList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        this.DeliveryList.PageIndex = e.NewPageIndex;
        this.Bind();
    }

    protected void DeliveryList_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
    {
        if (!ManagerLogin.ValidateRole("m" + ManageSiteInfo.GetMenuId() + "_g"))
        {
            Msg.CssClass = "errorMsg";
            Msg.Text = "您无此权限";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
            return;
        }
        int DelIndex = e.RowIndex;
        string DeliveryId = this.DeliveryList.DataKeys[DelIndex].Values[0].ToString();

        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        // This is a soft delete: the row stays in the table with IsDel true, and Bind's filter
        // hides it.
        String[,] values = 
                {
                    {"IsDel","true","bit","0"}
                };
        db.Update("Delivery", values, String.Format("DeliveryId ={0}", DeliveryId));
        db.Close();

        this.Bind();
        this.Msg.Text = "配送方式删除成功！";
        this.Msg.Visible = true;
        MsgUpdatePanel.Update();
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        if (this.IsValid)
        {
            if (!ManagerLogin.ValidateRole("m" + ManageSiteInfo.GetMenuId() + "_g"))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            // RowCommand sets this text: "添加" selects insert, and any other value falls through to
            // update using EditId.
            String SaveType = this.SaveType.Text.Trim();
            //添加
            if (SaveType == "添加")
            {
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // New rows are tied to the current menu id and site language; Bind filters on the
                // language.
                String[,] values = 
				{
							 {"DeliveryName",DeliveryName.Text,"NVarChar","32"},
							 {"DeliveryMoney",this.DeliveryMoney.Text,"Money","0"},
							 {"DeliveryContent",this.DeliveryContent.Value.ToString(),"NText","0"},
                             {"MenuId",ManageSiteInfo.GetMenuId(),"int","0"},
							 {"SiteLanguage",ManageSiteInfo.SiteLanguage().ToString(),"int","0"},
						};
                db.Insert("delivery", values);
                db.Close();

                this.Msg.Text = "配送方式添加成功！";
                this.Msg.Visible = true;

                // The form is cleared only after an add; after an edit the values stay in the
                // fields.
                DeliveryName.Text = "";
                DeliveryMoney.Text = "";
                this.DeliveryContent.Value = "";

                this.Bind();
            }
            else
            {//编辑
                int EditDeliveryId;
                // If EditId does not parse, EditDeliveryId stays 0 and the update's WHERE clause
                // targets DeliveryId 0.
                int.TryParse(EditId.Value, out EditDeliveryId);

                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // An edit rewrites only name, money and content; the menu and language stay as
                // they were inserted.
                String[,] values = 
                                {
							 {"DeliveryName",DeliveryName.Text,"NVarChar","32"},
							 {"DeliveryMoney",this.DeliveryMoney.Text,"Money","0"},
							 {"DeliveryContent",this.DeliveryContent.Value.ToString(),"NText","0"},

						};
                db.Update("Delivery", values, String.Format("DeliveryId ={0}", EditDeliveryId));
                db.Close();

                this.Msg.Text = "配送方式更新成功！";
                this.Msg.Visible = true;

                this.Bind();
            }
            MsgUpdatePanel.Update();
            this.DeliveryListUpdatePanel.Update();
        }
    }
    //增加、编辑
    protected void DeliveryList_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
    {
        string CommandName = e.CommandName;
        // For "editDelivery", the argument carries the row's DeliveryId, which is kept in EditId
        // for Save_Click.
        string CommandArgument = e.CommandArgument.ToString();
        switch (CommandName)
        {
            // Add mode clears the form; any old EditId value is ignored because Save_Click then
            // takes the insert branch.
            case "addDelivery":
                this.SaveType.Text = "添加";
                Save.Text = "添加配送";
                DeliveryName.Text = "";
                DeliveryMoney.Text = "";
                this.DeliveryContent.Value = "";
                break;
            case "editDelivery":
                this.SaveType.Text = "编辑";
                Save.Text = "编辑配送";
                EditId.Value = CommandArgument;

                int DeliveryId;
                int.TryParse(CommandArgument, out DeliveryId);
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // TopRow returns a single row for the id, and its fields are cast to string to
                // fill the form.
                DataRow dr = db.TopRow("DeliveryId,DeliveryName,DeliveryMoney,DeliveryContent", "Delivery", String.Format("DeliveryId={0}", DeliveryId), "");
                db.Close();

                this.DeliveryContent.Value = (string)dr["DeliveryContent"];
                DeliveryName.Text = (string)dr["DeliveryName"];
                DeliveryMoney.Text = (string)dr["DeliveryMoney"];
                break;

        }
        // Only the form panel is refreshed here; the grid is unchanged by these commands.
        this.DeliverySaveUpdatePanel.Update();
    }

}
