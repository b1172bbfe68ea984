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
public class manage_Product : System.Web.UI.Page
{
    protected Label Msg;
    protected UpdatePanel MsgUpdatePanel;
    protected Label MenuName;
    protected DropDownList AttributeNum;
    protected HiddenField ProductConfigId;
    protected CustomValidator CustomValidator1;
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
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.Visible = false;

        if (!this.IsPostBack)
        {
            this.Bind();
        }

    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void Bind()
    {

        int count;
        //从cookie中得到菜单id
        string menuId = ManageSiteInfo.GetMenuId();
        int menuIdValue;
        int.TryParse(menuId, out menuIdValue);

        //从数据库获取当前菜单的信息
        DbFactory dbFactory = new DbFactory();
        IDb dbTable = dbFactory.DriverDb();
        dbTable.Open();
        DataRow productConfigRow = dbTable.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", menuIdValue), "");



        //检查产品分类是否存在
        count = dbTable.Scalar("count(ProductClassId)", "ProductClass", string.Format("MenuId={0}", menuIdValue));
        if (count < 1)
        {
            //添加分类
            string[,] classValues = {
                                       {"ClassName", (string) productConfigRow["MenuName"], "NVarChar", "0"}
                                       ,{"FileName", (string) productConfigRow["FileName"], "NVarChar", "32"}
                                       ,{"MenuId", menuId, "int", "0" }
                                       ,{"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                                   };
            dbTable.Insert("ProductClass", classValues);
        }

        //检查产品配置是否存在
        count = dbTable.Scalar("count(ProductConfigId)", "ProductConfig", string.Format("MenuId={0}", menuIdValue));
        if (count < 1)
        {
            //添加产品配置
            string[,] valuesInitial ={
                                  {"MenuId",  menuId, "int", "0" }
                              };
            //插入配置表
            dbTable.Insert("ProductConfig", valuesInitial);
        }
        //取得要查看的配置
        DataRow row = dbTable.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", string.Format("MenuId={0}", menuIdValue), "");
        this.ProductConfigId.Value = ((string)row["ProductConfigId"]).ToString();
        int k = System.Convert.ToInt32((string)row["AttributeNum"]);
        AttributeNum.SelectedValue = k.ToString();
        for (int j = 0; j < k; j++)
        {
            string attribute = (string)row["Attribute" + j.ToString()];
            string attributeId = "Attribute" + j.ToString();
            TextBox tb = (TextBox)Attribute0.Parent.FindControl(attributeId);
            tb.Text = attribute;
        }

        MenuName.Text = (string)productConfigRow["MenuName"];

        //选择添加属性个数时，显示对应的属性控件
        AttributeNum.Attributes.Add("onchange", "attributeTrShow(this)");

        //编辑权限
        if (!ManagerLogin.ValidateRole(string.Format("m{0}_h", (string)productConfigRow["MenuId"])))
        {
            this.Save.Enabled = false;
        }
    }
    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            //从cookie得到菜单id
            string menuId = ManageSiteInfo.GetMenuId();

            string[] attribute = new string[15];
            for (int i = 0; i < 15; i++)
            {
                TextBox tb = (TextBox)Attribute0.Parent.FindControl("Attribute" + i.ToString());
                if (i < System.Convert.ToInt32(AttributeNum.SelectedValue))
                {
                    attribute[i] = tb.Text;
                }
                else
                {
                    attribute[i] = " ";
                }
            }
            //得到数据库对象
            DbFactory dbFactory = new DbFactory();
            IDb dbTable = dbFactory.DriverDb();
            dbTable.Open();
            //修改配置表
            string[,] values ={
                                  {"AttributeNum", AttributeNum.SelectedValue.ToString(), "int", "0"}
                                  ,{"Attribute0", attribute[0], "NVarChar", "0"}
                                  ,{"Attribute1", attribute[1], "NVarChar", "0"}
                                  ,{"Attribute2", attribute[2], "NVarChar", "0"}
                                  ,{"Attribute3", attribute[3], "NVarChar", "0"}
                                  ,{"Attribute4", attribute[4], "NVarChar", "0"}
                                  ,{"Attribute5", attribute[5], "NVarChar", "0"}
                                  ,{"Attribute6", attribute[6], "NVarChar", "0"}
                                  ,{"Attribute7", attribute[7], "NVarChar", "0"}
                                  ,{"Attribute8", attribute[8], "NVarChar", "0"}
                                  ,{"Attribute9", attribute[9], "NVarChar", "0"}
                                  ,{"Attribute10", attribute[10], "NVarChar", "0"}
                                  ,{"Attribute11", attribute[11], "NVarChar", "0"}
                                  ,{"Attribute12", attribute[12], "NVarChar", "0"}
                                  ,{"Attribute13", attribute[13], "NVarChar", "0"}
                                  ,{"Attribute14", attribute[14], "NVarChar", "0"}
                              };

            int productConfigId;
            int.TryParse(this.ProductConfigId.Value, out productConfigId);
            dbTable.Update("ProductConfig", values, string.Format("ProductConfigId={0}", productConfigId));

            //释放该表
            dbTable.Close();
            Msg.Text = "配置更新成功！";
            Msg.Visible = true;
            this.Bind();
            this.MsgUpdatePanel.Update();
        }
    }
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        bool blFind = true;
        //循环检查填写的属性名称是否全
        for (int i = 0; i < Convert.ToInt32(AttributeNum.SelectedValue); i++)
        {
            TextBox tb = (TextBox)Attribute0.Parent.FindControl("Attribute" + i.ToString());
            string test = tb.Text.Trim();
            if (test == null || test == "")
            {
                blFind = false;
                i = 15;
            }
        }
        args.IsValid = blFind;

    }
    protected void AttributeUpdatePanel_Init(object sender, EventArgs e)
    {
        string running = "attributeTrLoad();";
        ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "attributeTrLoad", running, true);
    }
}
