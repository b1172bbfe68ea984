/*
 * Lets the signed-in manager change their pen name and, if they choose, their password. Page_Load
 * disables the Change button when the role check fails, and fills the form from session values on
 * the first load. CustomValidator1 checks the typed old password against the manager row named by
 * Session["ManagerName"]. Change_Click runs only when every validator passes. It writes PenName
 * and UpTime, and also Password when all three password boxes are filled. It then refreshes the
 * session pen name and shows a message through MsgUpdatePanel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Data;
using PelsaVio.Web;
public partial class manage_ChangeMyInformation : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ManagerLogin.ValidateRole("C_ChangeMyInformation.aspx"))
        {
            Change.Enabled = false;
        }
        // The message is hidden on every request so an earlier success message does not stay on
        // screen; only Change_Click shows it again.
        Msg.Visible = false;  
        // The fields are filled only on the first load, so on a postback the values the user typed
        // are not replaced by the session values.
        if (!IsPostBack) ShowInfo();
    }
    /// <summary>
    /// Does nothing when the session holds no manager name, which leaves both text boxes as they
    /// were.
    /// </summary>
    protected void ShowInfo()
    {
        string ManagerName = (String)Session["managerName"];
        if (ManagerName != null) 
        {
            this.ManagerName.Text = ManagerName; 
            this.PenName.Text = (String)Session["penName"];
        }
    }
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // The stored Password column is compared with the Function.MD5 output of the typed value,
        // and Change_Click writes passwords through the same Function.MD5, so both sides go
        // through the same transformation.
        string strWhere = string.Format("ManagerName='{0}' AND Password='{1}'", Session["ManagerName"], Function.MD5(args.Value.ToString()));
        DbFactory DF = new DbFactory();
        IDb Db = DF.DriverDb();
        Db.Open();
        int getResult = Db.Scalar("count('ManagerName')", "manager", strWhere);
        Db.Close();
        // Any count above zero accepts the old password; zero rejects it.
        if (getResult > 0)
        {
            args.IsValid = true;
        }
        else
        {
            args.IsValid = false;
        }        
    }
    protected void Change_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            DbFactory DF = new DbFactory();
            IDb Db = DF.DriverDb();
            Db.Open();
            // Each row of strValue is one column for Db.Update, in the order column name, value,
            // type name and size; the DateTime row uses size "0".
            string[,] strValue;
            if (OldPassword.Text == "" || Password.Text == "" || AffirmPassword.Text == "")//密码不是必填项，为空则修改密码为原值
            {
                strValue = new string[2, 4];

                strValue[0, 0] = "PenName";
                strValue[0, 1] = PenName.Text.ToString();
                strValue[0, 2] = "NVarChar";
                strValue[0, 3] = "32";

                strValue[1, 0] = "UpTime";
                strValue[1, 1] = System.DateTime.Now.ToString();
                strValue[1, 2] = "DateTime";
                strValue[1, 3] = "0";
            }
            else
            {
                // The third row adds the new password, passed through Function.MD5 so that
                // CustomValidator1 can match it on a later change.
                strValue = new string[3, 4];
                strValue[0, 0] = "PenName";
                strValue[0, 1] = PenName.Text.ToString();
                strValue[0, 2] = "NVarChar";
                strValue[0, 3] = "32";

                strValue[1, 0] = "UpTime";
                strValue[1, 1] = System.DateTime.Now.ToString();
                strValue[1, 2] = "DateTime";
                strValue[1, 3] = "0";

                strValue[2, 0] = "Password";
                strValue[2, 1] = Function.MD5(Password.Text.ToString());
                strValue[2, 2] = "NVarChar";
                strValue[2, 3] = "32";
            }
            // The update is limited to the row whose ManagerName equals the session value, so only
            // the signed-in manager's record changes.
            string strWhere = string.Format("ManagerName='{0}'", Session["ManagerName"]);
            Db.Update("manager", strValue, strWhere);
            Db.Close();
            // The session is updated before ShowInfo, because ShowInfo reads the pen name from the
            // session; in the reverse order the old name would be shown.
            System.Web.HttpContext.Current.Session["penName"] = PenName.Text.ToString();
            ShowInfo();
            Msg.Text = "资料修改成功！";
            Msg.Visible = true;
            MsgUpdatePanel.Update();
        }
    }
}
