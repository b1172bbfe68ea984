/*
 * Shows one job posting. Before the page is built, PreInit picks the most specific master page
 * file that exists on disk for the requested FileName, Id and language, falling back step by step
 * to a site default. On every load, Bind checks FileName and Id against fixed patterns and reads
 * the matching job row. It then fills the title, content, breadcrumb and resume button, and sets
 * panel visibility from a role check on the job's menu. If the input is rejected or no job row is
 * found, Bind sends a 404 response instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;
using PelsaVio.Data;
using PelsaVio.Control;
public class JobDetail : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Label SideMenuTitle;
    protected System.Web.UI.WebControls.Literal SiteMapPath;
    protected System.Web.UI.WebControls.Label PleaseLogin;
    protected PelsaVio.Control.MemberLogin MemberLogin1;
    protected System.Web.UI.WebControls.Panel NoLoginPanel;
    protected System.Web.UI.WebControls.Literal JobTitle;
    protected System.Web.UI.WebControls.Literal JobContent;
    protected System.Web.UI.WebControls.Button ResumeBt;
    protected System.Web.UI.WebControls.Panel LoginPanel;
    protected override void InitializeCulture()
    {
        // The culture returned here also names the folder under ~/Master that Page_PreInit
        // searches, so text resources and master layout come from the same culture.
        UICulture = Website.GetUICulture();
    }
    /// <summary>
    /// Tries candidate master files from most to least specific and keeps the first that
    /// FSO.FileValid accepts. For FileName "careers" and Id "12" the order is
    /// careers-D5_12_&lt;lang&gt;.master, then careers-D5_&lt;lang&gt;.master,
    /// careers-5_&lt;lang&gt;.master, JobDetail.master and Page.master in the culture folder. The
    /// last resort is ~/Master/Default/Page.master.
    /// </summary>
    private void Page_PreInit(object sender, EventArgs e)
    {
        string FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string Language = Website.GetLanguage();
        string id = (Request.QueryString["Id"] ?? "").Trim();
        string masterPath = string.Format("~/Master/{0}", Website.GetUICulture());
        string specialPath = string.Format("{0}/{1}-D5_{2}_{3}.master", masterPath, FileName, id, Language);
        if (PelsaVio.Web.FSO.FileValid(Server.MapPath(specialPath)))
        {
            MasterPageFile = specialPath;
        }
        else
        {

            specialPath = string.Format("{0}/{1}-D5_{2}.master", masterPath, FileName, Language);
            if (PelsaVio.Web.FSO.FileValid(Server.MapPath(specialPath)))
            {
                MasterPageFile = specialPath;
            }
            else
            {
                
                specialPath = string.Format("{0}/{1}-5_{2}.master", masterPath, FileName, Language);
                if (PelsaVio.Web.FSO.FileValid(Server.MapPath(specialPath)))
                {
                    MasterPageFile = specialPath;
                }
                else
                {
                    specialPath = string.Format("{0}/JobDetail.master", masterPath);
                    if (PelsaVio.Web.FSO.FileValid(Server.MapPath(specialPath)))
                    {
                        MasterPageFile = specialPath;
                    }
                    else
                    {
                        specialPath = string.Format("{0}/Page.master", masterPath);
                        if (PelsaVio.Web.FSO.FileValid(Server.MapPath(specialPath)))
                        {
                            MasterPageFile = specialPath;
                        }
                        else
                        {
                            // This path is assigned without an existence check, so the chain
                            // always ends with some MasterPageFile set.
                            MasterPageFile = "~/Master/Default/Page.master";
                        }
                    }
                }
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the page is rebuilt from the database each
        // time.
        Bind();
    }
    protected void Bind()
    {
        string FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string id = (Request.QueryString["Id"] ?? "").Trim();
        // FileName may be empty or up to 30 lowercase letters, digits or underscores. Id must be 1
        // to 10 digits. Both values are inserted directly into the filter string below, so this
        // check must stay in front of the query.
        Boolean valid = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$") && Strings.RegexValid(id, "^[0-9]{1,10}$");
        if (valid)
        {
            DbFactory db = new DbFactory();
            IDb driverdb = db.DriverDb();
            driverdb.Open();
            // Fetches the first row matching file name, job id and current site language. A null
            // result sends a 404 below.
            DataRow dr = driverdb.TopRow("MenuId,MenuName,Title,JobContent,StartTime,EndTime", "jobList", string.Format("FileName='{0}' AND JobId={1}  AND SiteLanguage={2}", FileName, id, Website.GetLanguage()), "");
            if (dr != null)
            {
                string MenuName = (string)dr["MenuName"];
                string Title = (string)dr["Title"];
                string MenuId = (string)dr["MenuId"];
                
                string dateTimeFormat = Website.GetMenuConfigHtmlValue("JobDateTimeFormat");
                // Argument order gives "Title - MenuName - WebsiteTitle", for example "Engineer -
                // Careers - MySite".
                this.Page.Title = string.Format("{2} - {0} - {1}", MenuName, Website.GetHtmlValue("WebsiteTitle"), Title);
                JobTitle.Text = Title;
                string JobContentRe = (string)dr["JobContent"];
                // The stored content is a template. $JobName$ becomes the title, and $StartTime$
                // and $EndTime$ become the dates formatted with the JobDateTimeFormat menu
                // setting.
                JobContentRe = JobContentRe.Replace("$JobName$", (string)dr["Title"]);
                JobContentRe = JobContentRe.Replace("$StartTime$", Convert.ToDateTime(dr["StartTime"]).ToString(dateTimeFormat));
                JobContentRe = JobContentRe.Replace("$EndTime$", Convert.ToDateTime(dr["EndTime"]).ToString(dateTimeFormat));
                JobContent.Text = JobContentRe;
                // The client-side handler navigates to Resume.aspx with the same id, file name and
                // language, and returns false so the button causes no postback.
                ResumeBt.Attributes.Add("onclick", string.Format("window.location='Resume.aspx?id={0}&FileName={1}&Language={2}';return false;", id, FileName, Website.GetLanguage()));
                SideMenuTitle.Text = MenuName;
                string indexUrl;
                string url;
                // Links are either rewritten static-looking names (index_<lang>.<ext>,
                // <FileName>-5_<lang>.<ext>) or the equivalent .aspx query-string URLs.
                if (Website.IsURLRewriter())
                {
                    indexUrl = string.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
                    url = string.Format("{0}-5_{1}.{2}", FileName, Website.GetLanguage(), Website.HTMLExtension());
                }
                else
                {
                    indexUrl = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    url = string.Format("Job.aspx?FileName={0}&Language={1}", FileName, Website.GetLanguage());
                }
                // Index {4} is MenuName and {3} is the trailing resource text, so the breadcrumb
                // reads home link > menu link > plain text.
                SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;<a href=\"{2}\" >{4}</a>&gt;{3}", indexUrl, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"),url, GetGlobalResourceObject("WebResourcesGlobal", "SiteMapPathContentText").ToString(), MenuName);
                PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
                //检查用户栏目权限
                DataRow drs = driverdb.TopRow("Encrypt", "menu", string.Format("MenuId={0}", MenuId), "");
                // The permission key joins 5, the menu id and b, so MenuId "7" gives "5_7_b". It
                // is checked against the menu row's Encrypt value.
                string strpower = string.Format("5_{0}_b", MenuId);
                // When validation succeeds, NoLoginPanel is shown and LoginPanel is hidden.
                // Otherwise both panels keep their existing visibility.
                if (PelsaVio.Web.MemberLogin.RoleValidate((string)drs["Encrypt"], strpower))
                {
                    NoLoginPanel.Visible = true;
                    LoginPanel.Visible = false;
                }
                driverdb.Close();
            }
            else
            {
                driverdb.Close();
                // The connection is closed before the 404 response is issued.
                Website.Response404();
            }
        }
        else
        {
            Website.Response404();
        }
    }
}
