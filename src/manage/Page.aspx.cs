/*
 * Edits the single content page tied to the current admin menu. Bind looks for the page row with
 * parentId 0 for the menu. The first time, it creates an empty one titled and named after the
 * menu; on later loads it puts that row's content into the editor. UpDate_Click writes the editor
 * content back together with the menu's current name and file name.
 */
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
        IDb db = dbFactory.DriverDb();
        db.Open();
        DataRow menuRow = db.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", MenuId), "");
        DataRow singlePageRow = db.TopRow("PageContent,SinglePageId", "singlePage", string.Format("MenuId={0} AND parentId=0", MenuId), "");
        //创建单网页
        if (singlePageRow == null)
        {
            // The first visit only inserts the row, so the editor stays empty and the content
            // appears from the next load.
            string[,] row ={
                            {"Title",(string)menuRow["MenuName"],"NVarChar","0"},
                            {"FileName",(string)menuRow["FileName"],"NVarChar","32"},
                            {"MenuId",MenuId,"int","0"},
                            {"PageContent","","NVarChar","0"},
                            {"SiteLanguage",ManageSiteInfo.SiteLanguage(),"int","0"}
                            };
            db.Insert("SinglePage", row);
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
        db.Close();
        MenuName.Text = (string)menuRow["MenuName"];
    }


    protected void UpDate_Click(object sender, EventArgs e)
    {
        string MenuId = ManageSiteInfo.GetMenuId();
        string FileName = ManageSiteInfo.GetFileName();
        string MenuName = ManageSiteInfo.GetMenuName();
        DbFactory dbFactory = new DbFactory();
        IDb db = dbFactory.DriverDb();
        db.Open();
        string[,] row ={
                            {"Title",MenuName,"NVarChar","0"},
                            {"FileName",FileName,"NVarChar","32"},
                            {"PageContent",PageContent.Value.ToString(),"NText","0"}
                            };
        // The same menu and ParentId 0 condition as in Bind selects the row, and each save
        // refreshes the title and file name from the menu.
        db.Update("singlePage", row, string.Format("MenuId={0} AND ParentId =0", MenuId));
        db.Close();

        Msg.Text = "内容更新成功！";
        Msg.Visible = true;
    }
}
