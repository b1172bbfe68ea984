/*
 * Prepares the product attribute settings of the current admin menu. Bind makes sure the menu has
 * a ProductClass row and a ProductConfig row, inserting defaults when either is missing. It then
 * loads the config into the attribute count dropdown and the first N attribute boxes. The fields
 * declare the page controls that Bind and the save handler in the other part of manage_Product
 * both use.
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

/// <summary> 
/// Product 的摘要说明
/// </summary>
public partial class manage_Product : System.Web.UI.Page
{
    protected Label Msg;
    protected UpdatePanel MsgUpdatePanel;
    protected Label MenuName;
    protected DropDownList AttributeNum;
    protected HiddenField ProductConfigId;
    protected CustomValidator AttributeValidator;
    protected TextBox Attribute0;
    protected TextBox Attribute1;
    protected TextBox Attribute2;
    protected TextBox Attribute3;
    protected TextBox Attribute4;
    protected TextBox Attribute5;
    protected TextBox Attribute6;
    protected TextBox Attribute7;
    protected TextBox Attribute8;
    protected TextBox Attribute9;
    protected TextBox Attribute10;
    protected TextBox Attribute11;
    protected TextBox Attribute12;
    protected TextBox Attribute13;
    protected TextBox Attribute14;
    protected Button Save;
    protected UpdatePanel AttributeUpdatePanel;

    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void Bind()
    {

        int count;
        //从cookie中得到菜单id
        string menuId = ManageSiteInfo.GetMenuId();
        int menuIdValue;
        // A missing or non-numeric menu id gives 0, which is the value the queries then use.
        int.TryParse(menuId, out menuIdValue);

        //从数据库获取当前菜单的信息
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        try
        {
            DataRow menuRow = db.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", menuIdValue), "");



            //检查产品分类是否存在
            count = db.Scalar("count(ProductClassId)", "ProductClass", string.Format("MenuId={0}", menuIdValue));
            // A new class takes the menu's name and file name.
            if (count < 1)
            {
                //添加分类
                string[,] classValues = {
                                           {"ClassName", (string) menuRow["MenuName"], "NVarChar", "0"}
                                           ,{"FileName", (string) menuRow["FileName"], "NVarChar", "32"}
                                           ,{"MenuId", menuId, "int", "0" }
                                           ,{"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                       };
                db.Insert("ProductClass", classValues);
            }

            //检查产品配置是否存在
            count = db.Scalar("count(ProductConfigId)", "ProductConfig", string.Format("MenuId={0}", menuIdValue));
            if (count < 1)
            {
                //添加产品配置
                string[,] valuesInitial ={
                                      {"MenuId",  menuId, "int", "0" }
                                  };
                //插入配置表
                db.Insert("ProductConfig", valuesInitial);
            }
            //取得要查看的配置
            DataRow row = db.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", string.Format("MenuId={0}", menuIdValue), "");
            this.ProductConfigId.Value = ((string)row["ProductConfigId"]).ToString();
            // The stored count sets both the dropdown and how many boxes are filled: 4 fills
            // Attribute0–3, and the rest keep their markup text.
            int k = System.Convert.ToInt32((string)row["AttributeNum"]);
            AttributeNum.SelectedValue = k.ToString();
            for (int j = 0; j < k; j++)
            {
                string attribute = (string)row["Attribute" + j.ToString()];
                string attributeId = "Attribute" + j.ToString();
                // Boxes are looked up by name in the container of Attribute0.
                TextBox tb = (TextBox)Attribute0.Parent.FindControl(attributeId);
                tb.Text = attribute;
            }

            MenuName.Text = (string)menuRow["MenuName"];

            //选择添加属性个数时，显示对应的属性控件
            AttributeNum.Attributes.Add("onchange", "attributeTrShow(this)");

            //编辑权限
            if (!ManagerLogin.ValidateRole(string.Format("m{0}_h", (string)menuRow["MenuId"])))
            {
                this.Save.Enabled = false;
            }
        }
        finally
        {
            // Closing in finally releases the connection even when a lookup or cast throws.
            db.Close();
        }
    }
}
