/*
 * Manages payment methods for the current menu and site language in the Payment table. Bind lists
 * the rows that are not deleted and disables editing without the menu's role. Row commands switch
 * a shared editor between add and edit mode and record the mode in SaveType and the row id in
 * EditId. Save_Click then inserts or updates according to that mode, and deletion sets IsDel
 * instead of removing the row. Each handler refreshes its update panels explicitly.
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

public partial class manage_PaymentConfig : System.Web.UI.Page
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
        string _menuId = ManageSiteInfo.GetMenuId();
        DbFactory df = new DbFactory();
        IDb dbObj = df.DriverDb();
        dbObj.Open();
        // Soft-deleted rows (IsDel=1) are left out, so a deleted payment disappears from the list
        // at once.
        string whereC = string.Format("SiteLanguage={0} AND IsDel=0", ManageSiteInfo.SiteLanguage());
        DataTable dt = dbObj.DataTable("PaymentId,PaymentName", "Payment", whereC, "PaymentId DESC");
        dbObj.Close();
        PaymentList.DataSource = dt;
        PaymentList.DataBind();

        // The role key is built from the menu id; for menu 12 it is "m12_g". Without it, the grid
        // and Save are disabled.
        if (!ManagerLogin.ValidateRole(string.Format("m{0}_g", _menuId)))
        {
            PaymentList.Enabled = false;
            Save.Enabled = false;
        }
    }

    protected void PaymentList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new index has to be stored before rebinding, or the grid would show the old page
        // again.
        PaymentList.PageIndex = e.NewPageIndex;
        this.Bind();
    }

    protected void PaymentList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int rowIndex = e.RowIndex;
        // Uses the grid's first data key for the row, which is the PaymentId.
        string _Id = PaymentList.DataKeys[rowIndex].Values[0].ToString();
        DbFactory Df = new DbFactory();
        IDb dbObj = Df.DriverDb();
        dbObj.Open();
      
        // Each row gives a column, its value, a type name and a size. This row only sets IsDel, so
        // the record stays in the table but Bind no longer shows it.
        string[,] dataValue = {
                {"IsDel","true","bit","0"}
               
        };
        dbObj.Update("Payment", dataValue, string.Format("PaymentId ={0}", _Id));
        dbObj.Close();
        Bind();
        Msg.Text = "支付方式删除成功！";
        Msg.Visible = true;
        MsgUpdatePanel.Update();
    }


    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string saveType = SaveType.Text.Trim();
            // The mode comes from the SaveType label set in PaymentList_RowCommand; any text other
            // than "添加" is treated as an edit.
            if (saveType == "添加")
            {
                DbFactory Df = new DbFactory();
                IDb dbObj = Df.DriverDb();
                dbObj.Open();
                // Only an insert stamps MenuId and SiteLanguage, so the row is tied to the menu
                // and language active when it was added.
                string[,] dataValue = {
                 {"PaymentName",PaymentName.Text,"NVarChar","32"}
                 ,{"PaymentContent",PaymentContent.Value.ToString(),"NText","0"}
                 ,{"MenuId",ManageSiteInfo.GetMenuId(),"int","0"}
                 ,{"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                             
                };
                dbObj.Insert("Payment", dataValue);
                dbObj.Close();
                Msg.Text = "支付方式添加成功！";
                Msg.Visible = true;
                // The editor is cleared after an insert so the next save does not add the same
                // entry again.
                PaymentName.Text = "";
                PaymentContent.Value = "";
                Bind();
            }
            else
            {//修改
                DbFactory Df = new DbFactory();
                IDb dbObj = Df.DriverDb();
                dbObj.Open();

                string[,] dataValue = 
                {
                 {"PaymentName",PaymentName.Text,"NVarChar","32"}
                 ,{"PaymentContent",PaymentContent.Value.ToString(),"NText","0"}
                               
                };
                int _editId;
                // An EditId that does not parse leaves _editId at 0, so the update targets
                // PaymentId 0.
                int.TryParse(EditId.Value, out _editId);
                dbObj.Update("Payment", dataValue, string.Format("PaymentId ={0}", _editId));
                dbObj.Close();
                Msg.Text = "支付方式更新成功！";
                Msg.Visible = true;
               
                Bind(); 
            }
            // Both panels are refreshed so that the message and the rebound grid show up in the
            // same partial postback.
            MsgUpdatePanel.Update();
            PaymentListUpdatePanel.Update();
        }
    }

    protected void PaymentList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string _commandName = e.CommandName;
        string _commandArgument = e.CommandArgument.ToString();
        switch (_commandName)
        {
            case "addPayment":
                // Resets the editor to add mode with empty fields.
                SaveType.Text = "添加";
                Save.Text = "添加支付";
                PaymentContent.Value = "";                
                PaymentName.Text = "";
                break;

            case "editPayment":
                 SaveType.Text = "编辑"; Save.Text = "编辑支付";
                 // Saves the row id for Save_Click, which parses it back when it updates.
                 EditId.Value = _commandArgument;
                DbFactory df = new DbFactory();
                IDb dbObj = df.DriverDb();
                dbObj.Open();                
                int _paymentId;
                int.TryParse(_commandArgument, out _paymentId);
                DataRow dr = dbObj.TopRow("PaymentId,PaymentName,PaymentContent", "Payment", string.Format("PaymentId={0}", _paymentId),"");
                dbObj.Close();
                PaymentContent.Value = (string)dr["PaymentContent"];
                PaymentName.Text = (string)dr["PaymentName"];
                break;

        }
        // The editor's panel is refreshed so the new mode and field values appear.
        PaymentSaveUpdatePanel.Update();
    }
}
