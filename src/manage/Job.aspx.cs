/*
 * Edits the job and resume content templates stored in JobConfig for the current menu. Bind reads
 * that menu's row and fills the two editors. When either template is blank, Bind loads a default
 * template and saves both fields at once. Save is enabled only with permission 5_<menu>_a.
 * Save_Click checks the permission again, writes both templates through SaveConfig, then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelsaVio.Data;
using PelsaVio.Data.Xml;
using PelsaVio.Web;


public partial class manage_Job : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        Msg.Visible = false;
        Msg.CssClass = "msg";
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
        // The row is looked up by the menu id from ManageSiteInfo. Update writes to this same row,
        // and no row is ever inserted.
        DataRow dr = dbObj.TopRow("JobContentTemplate,ResumeContentTemplate,MenuName", "JobConfig", string.Format("MenuId={0}", _menuId), "");
        dbObj.Close();
        MenuName.Text = dr["MenuName"].ToString();
        JobContentTemplate.Value = dr["JobContentTemplate"].ToString();
        ResumeContentTemplate.Value = dr["ResumeContentTemplate"].ToString();
        if (JobContentTemplate.Value.Trim() == "")  //如果请空载入模板
        {
            JobContentTemplate.LoadTemplate("招聘职位默认模板");
            // Saving right away stores the default, so the next Bind finds text and skips the
            // reload. Each SaveConfig call writes both editor values.
            SaveConfig();
        }
        if (ResumeContentTemplate.Value.Trim() == "")  //如果请空载入模板
        {
            ResumeContentTemplate.LoadTemplate("简历默认模板");
            SaveConfig();
        }
        
        Save.Enabled = true;
        // For example, menu 12 needs the code "5_12_a".
        if (!ManagerLogin.ValidateRole(string.Format("5_{0}_a", _menuId)))
        { Save.Enabled = false; }
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            // The permission is checked again at save time, because the button state was set on an
            // earlier request.
            if (!ManagerLogin.ValidateRole(string.Format("5_{0}_a", ManageSiteInfo.GetMenuId())))
            {
                Msg.CssClass = "errorMsg";
                Msg.Text = "您无此权限";
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                return;
            }
            SaveConfig();
            Msg.Text = "栏目配置更新成功！";
            Msg.Visible = true;
            Bind();
            MsgUpdatePanel.Update();

        }
    }
    protected void SaveConfig()
    {
        string _menuId = ManageSiteInfo.GetMenuId();
        DbFactory Df = new DbFactory();
        IDb dbObj = Df.DriverDb();
        dbObj.Open();
        string[,] dataValue = {
               {"JobContentTemplate",JobContentTemplate.Value.ToString(),"NText","0"},
               {"ResumeContentTemplate",ResumeContentTemplate.Value.ToString(),"NText","0"}
                };
        // Update only changes an existing JobConfig row for this menu.
        dbObj.Update("JobConfig", dataValue, string.Format("MenuId={0}", _menuId));
        dbObj.Close();

    }
}
