/*
 * Renders one page of job postings for a job menu chosen by the FileName query value and the
 * current site language. Page_PreInit picks the most specific master page file that exists.
 * Page_Load sets up the pager from site settings and calls Bind only on a postback. Bind finds the
 * menu in jobConfig, fills the title and breadcrumb, counts and pages the jobs whose EndTime has
 * not passed, and toggles the login panels from the menu's role rule. The two pager handlers store
 * the new page index first and then rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;


using PelsaVio.Data;
using PelsaVio.Web;
using Wuqi.Webdiyer;

public class Job : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	protected string jobListTitle;
	protected Label SideMenuTitle;
	protected Literal SiteMapPath;
	protected Label PleaseLogin;
	protected PelsaVio.Control.MemberLogin MemberLogin1;
	protected Panel NoLoginPanel;
	protected Repeater JobList;
	protected AspNetPager JobListPager;
	protected Panel LoginPanel;

	/// <summary>
	/// Kept when the try block in Page_Load fails before it reads the JobDateTimeFormat menu
	/// setting.
	/// </summary>
	protected string dateTimeFormat = "yyyy/MM/dd";
	/// <summary>
	/// Runs before controls are built, so every GetGlobalResourceObject lookup below uses this UI
	/// culture.
	/// </summary>
	protected override void InitializeCulture()
	{
		UICulture = Website.GetUICulture();
	}
	/// <summary>
	/// Tries master pages from most to least specific and stops at the first file that exists: the
	/// per-menu file, then Job.master, then Page.master under the culture folder, then the default
	/// Page.master.
	/// </summary>
	private void Page_PreInit(object sender, EventArgs e)
	{
		string fileName = (Request.QueryString["FileName"] ?? "").Trim();
		string SiteLanguage = Website.GetLanguage();
		string MasterVirPath = @"~/Master/" + Website.GetUICulture();
		// For example, FileName "jobs" and language 1 give "~/Master/<culture>/jobs-5_1.master".
		string Master = @"" + MasterVirPath + "/" + fileName + "-5_" + SiteLanguage + ".master";
		if (FSO.FileValid(Server.MapPath(Master)))
		{
			MasterPageFile = Master;
		}
		else
		{
			Master = @"" + MasterVirPath + "/Job.master";
			if (FSO.FileValid(Server.MapPath(Master)))
			{
				MasterPageFile = Master;
			}
			else
			{
				Master = @"" + MasterVirPath + "/Page.master";
				if (FSO.FileValid(Server.MapPath(Master)))
				{
					MasterPageFile = Master;
				}
				else
				{
					MasterPageFile = @"~/Master/Default/Page.master";
				}
			}
		}

	}
	protected void Page_Load(object sender, System.EventArgs e)
	{
		string fileName = (Request.QueryString["FileName"] ?? "").Trim();
		this.JobListPager.EnableUrlRewriting = Website.IsURLRewriter();
		// With rewriting on, pager links follow this pattern, and {0} takes the page index.
		this.JobListPager.UrlRewritePattern = "./%FileName%-5_%Language%_{0}." + Website.HTMLExtension();
		// Bind replaces this with the real count of open jobs, and only a postback runs Bind.
		this.JobListPager.RecordCount = 583640;
		this.JobListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
		this.JobListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
		this.JobListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();
		// If JobRowNum cannot convert to an integer, the exception is swallowed, so the format
		// line is skipped and both the page size and dateTimeFormat keep their earlier values.
		try
		{
			this.JobListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("JobRowNum"));
			dateTimeFormat = Website.GetMenuConfigHtmlValue("JobDateTimeFormat");
		}
		catch
		{

		}
		// On the first request Bind is not called, so the list and titles are filled only after a
		// postback such as a page change.
		if (IsPostBack)
		{
			Bind();
		}

	}
	protected void Bind()
	{

		string fileName = (Request.QueryString["FileName"] ?? "").Trim();
		// Allows up to 30 lowercase letters, digits or underscores, and an empty value also
		// matches; anything else gets a 404 before the database is touched.
		if (Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$"))
		{
			//获取配置信息
			DbFactory dbHelper = new DbFactory();
			IDb dbObj = dbHelper.DriverDb();
			dbObj.Open();
			// A null row means no job menu matches this FileName and language, and that case also
			// gets a 404.
			DataRow rowItem = dbObj.TopRow("MenuId,MenuName,JobConfigId", "jobConfig", "FileName='" + fileName + "' AND SiteLanguage=" + Website.GetLanguage() + " ", "");
			if (rowItem != null)
			{
				string MenuName = (string)rowItem["MenuName"];
				string MenuId = (string)rowItem["MenuId"];
				this.Page.Title = string.Format("{0} - {1}", MenuName, Website.GetHtmlValue("WebsiteTitle"));
				jobListTitle = MenuName;
				this.SideMenuTitle.Text = MenuName;
				string indexPath;
				if (Website.IsURLRewriter())
				{
					indexPath = "index_" + Website.GetLanguage() + "." + Website.HTMLExtension();
				}
				else
				{
					indexPath = "Index.aspx?Language=" + Website.GetLanguage();
				}
				this.SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", indexPath, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), MenuName);
				// Keeps only jobs whose EndTime is later than the current server time, so expired
				// postings drop out.
				String SqlWhereString = "MenuId=" + MenuId + " AND  EndTime>'" + DateTime.Now.ToString() + "'";
				// The total has to be set before the page is fetched, so the pager can hold
				// CurrentPageIndex within the page count.
				JobListPager.RecordCount = dbObj.Scalar("count(JobId)", "JobList", SqlWhereString);
				// Fetches one page, newest EndTime first, with JobId as the paging key.
				DataTable dataTableItem = dbObj.DataTablePageSplit("[FileName],[JobId],[Title],[StartTime],[EndTime]", "JobList", SqlWhereString, "EndTime DESC", this.JobListPager.CurrentPageIndex.ToString(), this.JobListPager.PageSize.ToString(), "JobId");
				this.JobList.DataSource = dataTableItem;
				this.JobList.DataBind();
				PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
				DataRow menuItem = dbObj.TopRow("Encrypt", "menu", "MenuId=" + MenuId + "", "");
				string roleRule = "5_" + MenuId + "_a";
				// When the menu's Encrypt value passes the role rule "5_<MenuId>_a", the
				// NoLoginPanel is shown and the LoginPanel is hidden.
				if (MemberLogin.RoleValidate((string)menuItem["Encrypt"], roleRule))
				{
					NoLoginPanel.Visible = true;
					LoginPanel.Visible = false;
				}
				dbObj.Close();
			}
			else
			{
				dbObj.Close();
				Website.Response404();
			}
		}
		else
		{
			Website.Response404();
		}
	}
	protected void JobListPager_PageChanged(Object src, EventArgs e)
	{
		Bind();
	}
	protected void JobListPager_PageChanging(Object src, PageChangingEventArgs e)
	{
		// PageChanging runs before PageChanged, so Bind already reads the new index.
		JobListPager.CurrentPageIndex = e.NewPageIndex;
	}
}
