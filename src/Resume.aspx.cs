/*
 * Shows the resume form for one job and stores submitted resumes. Page_PreInit picks a master page
 * in the same way as the product page, with "D5" and "5" names and JobDetail.master as fallbacks.
 * Page_Load keeps the posted name and resume text across Bind, which fills the form from the job
 * row on every request. ResumeSave_Click checks the query values again, reads the job row again,
 * inserts one Resume row and switches to the confirmation panel. Invalid parameters or an unknown
 * job give no 404 here; the controls are simply left unfilled.
 */
using System;
using System.Data;
using PelsaVio.Data;
using PelsaVio.Web;
using PelsaVio.Control;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class Resume : System.Web.UI.Page
{
    protected override void InitializeCulture()
    {
        UICulture = Website.GetUICulture();
    }

    private void Page_PreInit(object sender, EventArgs e)
    {
        string _FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string _SiteLanguage = Website.GetLanguage();
        string _Id = (Request.QueryString["Id"] ?? "").Trim();

        //主题风格目录
        string _urlUICulture = "~/Master/" + Website.GetUICulture();

        bool _validName = Strings.RegexValid(_FileName, "^[a-z0-9_]{0,30}$") && Strings.RegexValid(_Id, "^[0-9]{0,10}$");

        // Example: FileName "careers", Id "4" and language 2 try "careers-D5_4_2.master", then
        // "careers-D5_2.master", then "careers-5_2.master", then JobDetail.master, Page.master and
        // the default.
        string _newMasterPageFile = _urlUICulture + "/" + _FileName + "-D5_" + _Id + "_" + _SiteLanguage + ".master";
        if (_validName && FSO.FileValid(Server.MapPath(_newMasterPageFile)))
        {
            MasterPageFile = _newMasterPageFile;
        }
        else
        {
            _newMasterPageFile = _urlUICulture + "/" + _FileName + "-D5_" + _SiteLanguage + ".master";
            if (_validName && FSO.FileValid(Server.MapPath(_newMasterPageFile)))
            {
                MasterPageFile = _newMasterPageFile;
            }
            else
            {
                _newMasterPageFile = _urlUICulture + "/" + _FileName + "-5_" + _SiteLanguage + ".master";
                if (_validName && FSO.FileValid(Server.MapPath(_newMasterPageFile)))
                {
                    MasterPageFile = _newMasterPageFile;
                }
                else
                {
                    _newMasterPageFile = _urlUICulture + "/JobDetail.master";
                    if (FSO.FileValid(Server.MapPath(_newMasterPageFile)))
                    {
                        MasterPageFile = _newMasterPageFile;
                    }
                    else
                    {
                        _newMasterPageFile = _urlUICulture + "/Page.master";
                        if (FSO.FileValid(Server.MapPath(_newMasterPageFile)))
                        {
                            MasterPageFile = _newMasterPageFile;
                        }
                        else
                        {
                            MasterPageFile = "~/Master/Default/Page.master";
                        }
                    }
                }
            }
        }

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The posted values are read before Bind, because Bind overwrites ResumeContent with the
        // job's template. Page_Load runs before the click handler, so without the restore
        // ResumeSave_Click would save the template instead of the user's text.
        string _FullName = FullName.Text;
        string _ResumeContent = ResumeContent.Value;
        Bind();
        if (IsPostBack)
        {
            FullName.Text = _FullName;
            ResumeContent.Value = _ResumeContent;
        }
    }

    protected void Bind()
    {
        //获取Url参数
        string _FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string _Id = (Request.QueryString["Id"] ?? "").Trim();

        //url参数格式验证
        bool _validFileName = Strings.RegexValid(_FileName, "^[a-z0-9_]{0,30}$");
        bool _validId = Strings.RegexValid(_Id, "^[0-9]{1,10}$");
        if (_validFileName && _validId)
        {
            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            _db.Open();
            try
            {
                // The job must match FileName, JobId and the site language. ResumeContentTemplate
                // fills the editor on the first visit.
                DataRow _dr = _db.TopRow("MenuId,MenuName,Title,ResumeContentTemplate", "jobList", "FileName='" + _FileName + "' AND JobId=" + _Id + "  AND SiteLanguage=" + Website.GetLanguage(), "");
                if (_dr != null)
                {
                    string _MenuName = (string)_dr["MenuName"];
                    string _Title = (string)_dr["Title"];
                    string _MenuId = (string)_dr["MenuId"];
                    string _dateTimeFormat = Website.GetMenuConfigHtmlValue("JobDateTimeFormat");

                    Page.Title = _Title + " - " + _MenuName + " - " + Website.GetHtmlValue("WebsiteTitle");
                    JobTitle.Text = _Title;
                    // The local resource is a format string whose {0} receives the job title.
                    ResumeClew.Text = string.Format(this.GetLocalResourceObject("ResumeClew.Text").ToString(), _Title);
                    ResumeContent.Value = (string)_dr["ResumeContentTemplate"];

                    //侧边菜单
                    SideMenuTitle.Text = _MenuName;

                    //url导航
                    string _urlIndex;
                    string urlJob;
                    if (Website.IsURLRewriter())
                    {
                        _urlIndex = "index_" + Website.GetLanguage() + "." + Website.HTMLExtension();
                        // The rewritten job link has the form FileName-5_language.extension, and
                        // the plain link passes the same values to Job.aspx.
                        urlJob = _FileName + "-5_" + Website.GetLanguage() + "." + Website.HTMLExtension();
                    }
                    else
                    {
                        _urlIndex = "Index.aspx?Language=" + Website.GetLanguage();
                        urlJob = "Job.aspx?FileName=" + _FileName + "&Language=" + Website.GetLanguage();
                    }
                    SiteMapPath.Text = "<a href=\"" + _urlIndex + "\" >" + this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName") + "</a>&gt;<a href=\"" + urlJob + "\" >" + _MenuName + "</a>" + "&gt;" + this.GetGlobalResourceObject("WebResourcesGlobal", "SiteMapPathContentText").ToString();//网站地图

                    PleaseLogin.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();

                    //登录权限验证
                    DataRow _drRole = _db.TopRow("Encrypt", "menu", "MenuId=" + _MenuId, "");
                    // The role key here is built from MenuId, not a class id, so menu 12 gives
                    // "5_12_b".
                    string _encrypt = "5_" + _MenuId + "_b";
                    if (PelsaVio.Web.MemberLogin.RoleValidate((string)_drRole["Encrypt"], _encrypt))
                    {
                        NoLoginPanel.Visible = true;
                        LoginPanel.Visible = false;
                    }

                }
            }
            finally
            {
                _db.Close();
            }
        }
    }

    /// <summary>
    /// The click handler runs after Page_Load, so JobTitle and the restored form fields already
    /// hold this request's values.
    /// </summary>
    protected void ResumeSave_Click(object sender, EventArgs e)
    {
        // IsValid reflects the page's validators, and nothing is saved when any of them fails.
        if (this.IsValid)
        {
            //获取Url参数
            string _FileName = (Request.QueryString["FileName"] ?? "").Trim();
            string _Id = (Request.QueryString["Id"] ?? "").Trim();

            //url参数格式验证
            bool _validFileName = Strings.RegexValid(_FileName, "^[a-z0-9_]{0,30}$");
            bool _validId = Strings.RegexValid(_Id, "^[0-9]{1,10}$");
            if (_validFileName && _validId)
            {
                DbFactory _dbFactory = new DbFactory();
                IDb _db = _dbFactory.DriverDb();
                _db.Open();
                try
                {
                    // The job row is read again so MenuId comes from the database, not from the
                    // form.
                    DataRow _dr = _db.TopRow("MenuId,MenuName,Title", "jobList", "FileName='" + _FileName + "' AND JobId=" + _Id + "  AND SiteLanguage=" + Website.GetLanguage(), "");
                    if (_dr != null)
                    {
                        // Each entry gives a column name, its value, a database type name and a
                        // fourth field. AddTime is sent as DateTime.Now converted to text in the
                        // server's current culture.
                        string[,] _sqlParameters ={ { "MenuId", (string)_dr["MenuId"], "int", "0" },
                                        { "JobTitle", JobTitle.Text, "NVarChar", "0" },
                                        { "ResumeContent", ResumeContent.Value.ToString(), "NText", "0" },
                                        { "FullName", FullName.Text, "NVarChar", "0" },
                                        { "AddTime", DateTime.Now.ToString (), "DateTime", "0" },
                                        { "SiteLanguage", Website.GetLanguage(), "int", "0" }
                            };

                        //插入数据
                        _db.Insert("Resume", _sqlParameters);
                    }
                }
                finally
                {
                    _db.Close();
                }

                // These panels switch whenever the query values pass the pattern check, whether or
                // not a job row matched.
                NoLoginPanel.Visible = false;
                LoginPanel.Visible = false;
                ResumeSendPanel.Visible = true;
            }
        }
    }
}
