using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.SessionState;
using PelsaVio.Data;
using PelsaVio.Web;

public partial class manage_Page : System.Web.UI.Page, IRequiresSessionState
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
        string MenuId = ManageSiteInfo.GetMenuId();
        DbFactory dbFactory = new DbFactory();
        IDb myBD_Com = dbFactory.DriverDb();
        myBD_Com.Open();
        DataRow menuRow = myBD_Com.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", MenuId), "");
        DataRow singlePageRow = myBD_Com.TopRow("PageContent,SinglePageId", "singlePage", string.Format("MenuId={0} AND parentId=0", MenuId), "");
        //创建单网页
        if (singlePageRow == null)
        {
            string[,] row ={
                            {"Title",(string)menuRow["MenuName"],"NVarChar","0"},
                            {"FileName",(string)menuRow["FileName"],"NVarChar","32"},
                            {"MenuId",MenuId,"int","0"},
                            {"PageContent","","NVarChar","0"},
                            {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                            };
            myBD_Com.Insert("SinglePage", row);
        }
        else
        {
            PageContent.Value = (string)singlePageRow[0];
            UpDate.Enabled = true;
            //不具备修改权限
            if (!ManagerLogin.ValidateRole(string.Format("0_{0}_a", singlePageRow[1].ToString())))
            {
                UpDate.Enabled = false;
            }
        }
        myBD_Com.Close();
        MenuName.Text = (string)menuRow["MenuName"];
    }


    protected void UpDate_Click(object sender, EventArgs e)
    {
        string MenuId = ManageSiteInfo.GetMenuId();
        string FileName = ManageSiteInfo.GetFileName();
        string MenuName = ManageSiteInfo.GetMenuName();
        DbFactory dbFactory = new DbFactory();
        IDb myBD_Com = dbFactory.DriverDb();
        myBD_Com.Open();
        string[,] row ={
                            {"Title",MenuName,"NVarChar","0"},
                            {"FileName",FileName,"NVarChar","32"},
                            {"PageContent",PageContent.Value.ToString(),"NText","0"}
                            };
        myBD_Com.Update("singlePage", row, string.Format("MenuId={0} AND ParentId =0", MenuId));
        myBD_Com.Close();

        Msg.Text = "内容更新成功！";
        Msg.Visible = true;
    }
}
