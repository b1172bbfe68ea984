/*
 * Saves the product attribute settings that Bind loads. Save_Click checks the edit right against
 * the menu that owns the posted ProductConfigId. It packs the chosen number of attribute names
 * plus blank fillers into a 16-row parameter array, updates that config row, then rebinds.
 * AttributeValidator requires every box within the chosen count to be non-empty, and the update
 * panel's Init registers the client function that lays out the attribute rows.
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

public partial class manage_Product : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.Visible = false;
        if (!IsPostBack)
        {
             Bind();
        }
    }
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string menuId = PelsaVio.Web.ManageSiteInfo.GetMenuId();
            //编辑权限按所编辑配置的栏目判断
            int configId;
            // The hidden ProductConfigId decides which config is saved, so the right comes from
            // that row's MenuId rather than from the current menu id; a non-numeric value becomes
            // 0.
            int.TryParse(ProductConfigId.Value, out configId);
            IDb configDb = new DbFactory().DriverDb();
            configDb.Open();
            int configMenuId = configDb.Scalar("MenuId", "ProductConfig", "ProductConfigId=" + configId.ToString());
            configDb.Close();
            if (!PelsaVio.Web.ManagerLogin.ValidateRole(string.Format("m{0}_h", configMenuId)))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            string[] attributeString = new string[15];
            for (int i = 0; i < 15; i++)
            {
                TextBox attribute = (TextBox)Attribute0.Parent.FindControl("Attribute" + i.ToString());
                // Slots past the chosen count are stored as a single space: a count of 3 keeps
                // Attribute0–2 and writes " " to Attribute3–14.
                if (i < int.Parse(AttributeNum.SelectedValue))
                {
                    attributeString[i] = attribute.Text;
                }
                else
                {
                    attributeString[i] = " ";
                }
            }
            DbFactory dbf = new DbFactory();
            IDb idb = dbf.DriverDb();
            idb.Open();
            // Row 0 holds the count and rows 1–15 hold Attribute0–Attribute14, each as a column,
            // value, type and size.
            string[,] paramsString = new string[16, 4];
            paramsString[0, 0] = "AttributeNum";
            paramsString[0, 1] = AttributeNum.SelectedValue.ToString();
            paramsString[0, 2] = "int";
            paramsString[0, 3] = "0";
            paramsString[1, 0] = "Attribute0";
            paramsString[1, 1] = attributeString[0];
            paramsString[1, 2] = "NVarChar";
            paramsString[1, 3] = "0";
            paramsString[2, 0] = "Attribute1";
            paramsString[2, 1] = attributeString[1];
            paramsString[2, 2] = "NVarChar";
            paramsString[2, 3] = "0";
            paramsString[3, 0] = "Attribute2";
            paramsString[3, 1] = attributeString[2];
            paramsString[3, 2] = "NVarChar";
            paramsString[3, 3] = "0";
            paramsString[4, 0] = "Attribute3";
            paramsString[4, 1] = attributeString[3];
            paramsString[4, 2] = "NVarChar";
            paramsString[4, 3] = "0";
            paramsString[5, 0] = "Attribute4";
            paramsString[5, 1] = attributeString[4];
            paramsString[5, 2] = "NVarChar";
            paramsString[5, 3] = "0";
            paramsString[6, 0] = "Attribute5";
            paramsString[6, 1] = attributeString[5];
            paramsString[6, 2] = "NVarChar";
            paramsString[6, 3] = "0";
            paramsString[7, 0] = "Attribute6";
            paramsString[7, 1] = attributeString[6];
            paramsString[7, 2] = "NVarChar";
            paramsString[7, 3] = "0";
            paramsString[8, 0] = "Attribute7";
            paramsString[8, 1] = attributeString[7];
            paramsString[8, 2] = "NVarChar";
            paramsString[8, 3] = "0";
            paramsString[9, 0] = "Attribute8";
            paramsString[9, 1] = attributeString[8];
            paramsString[9, 2] = "NVarChar";
            paramsString[9, 3] = "0";
            paramsString[10, 0] = "Attribute9";
            paramsString[10, 1] = attributeString[9];
            paramsString[10, 2] = "NVarChar";
            paramsString[10, 3] = "0";
            paramsString[11, 0] = "Attribute10";
            paramsString[11, 1] = attributeString[10];
            paramsString[11, 2] = "NVarChar";
            paramsString[11, 3] = "0";
            paramsString[12, 0] = "Attribute11";
            paramsString[12, 1] = attributeString[11];
            paramsString[12, 2] = "NVarChar";
            paramsString[12, 3] = "0";
            paramsString[13, 0] = "Attribute12";
            paramsString[13, 1] = attributeString[12];
            paramsString[13, 2] = "NVarChar";
            paramsString[13, 3] = "0";
            paramsString[14, 0] = "Attribute13";
            paramsString[14, 1] = attributeString[13];
            paramsString[14, 2] = "NVarChar";
            paramsString[14, 3] = "0";
            paramsString[15, 0] = "Attribute14";
            paramsString[15, 1] = attributeString[14];
            paramsString[15, 2] = "NVarChar";
            paramsString[15, 3] = "0";
            int productConfigId;
            int.TryParse(ProductConfigId.Value, out productConfigId);
            idb.Update("ProductConfig", paramsString, string.Format("ProductConfigId={0}", productConfigId));
            idb.Close();
            Msg.Text = "配置更新成功！";
            Msg.Visible = true;
           
            // Bind reloads the saved values so the form shows what was stored.
            Bind();
            this.MsgUpdatePanel.Update();
        }
    }
    protected void AttributeValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        bool isOK = true;
        // Only boxes below the chosen count are checked, and trimming makes a box of spaces count
        // as empty.
        for (int i = 0; i < int.Parse(AttributeNum.SelectedValue); i++)
        {
            TextBox attribute = (TextBox)Attribute0.Parent.FindControl("Attribute" + i.ToString());
            string attributeString = attribute.Text.Trim();
            if (attributeString == null || attributeString == "")
            {
                isOK = false;
                // Setting i to 15 ends the loop at the first empty box when the count is 15 or
                // less.
                i = 15;
            }
        }
        args.IsValid = isOK;
    }
    protected void AttributeUpdatePanel_Init(object sender, EventArgs e)
    {
        string script = "attributeTrLoad();";
        // The fixed key registers the call once per request; attributeTrLoad must be defined in
        // the page's client script.
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "attributeTrLoad", script, true);
    }
}
