/*
 * Renders one notice, chosen by the Id query value and the current site language. Page_PreInit
 * picks a master page by trying, in order, a notice-specific master, a NoticeDatail master and a
 * Page master in the culture folder, then falls back to the default Page master. Page_Load calls
 * Bind. Bind checks the Id, reads the matching notice row, and fills the labels, the page title
 * and a breadcrumb back to the index page. A malformed Id or a missing row gets a 404 response.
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

/// <summary>
///公告详细信息页
/// </summary>
public class NoticeDatail : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	protected Label SideMenuTitle;
	protected Literal SiteMapPath;
	protected Label NoticeTitle;
	protected Label NoticeContent;
	/// <summary>
	/// UICulture has to be set in this override, before controls are created, so that the resource
	/// lookups in Bind use the site's culture.
	/// </summary>
	protected override void InitializeCulture()
	{
		UICulture = Website.GetUICulture();
	}
	private void Page_PreInit(object sender, EventArgs e)
	{
		string NoticeId = (Request.QueryString["Id"] ?? "").Trim();
		string SiteLanguage = Website.GetLanguage();
		string MasterVirPath = @"~/Master/" + Website.GetUICulture();
		// For example, Id 7 gives "~/Master/<culture>/NoticeDatail_7_<language>.master". An empty
		// Id gives "NoticeDatail__<language>.master".
		string MasterPath = @"" + MasterVirPath + "/NoticeDatail_" + NoticeId + "_" + SiteLanguage + ".master";
		if (FSO.FileValid(Server.MapPath(MasterPath)))
		{
			MasterPageFile = MasterPath;
		}
		else
		{
			MasterPath = @"" + MasterVirPath + "/NoticeDatail.master";
			if (FSO.FileValid(Server.MapPath(MasterPath)))
			{
				MasterPageFile = MasterPath;
			}
			else
			{
				MasterPath = @"" + MasterVirPath + "/Page.master";
				if (FSO.FileValid(Server.MapPath(MasterPath)))
				{
					MasterPageFile = MasterPath;
				}
				else
				{
					// This last fallback is assigned without a file check.
					MasterPageFile = @"~/Master/Default/Page.master";
				}
			}

		}

	}
	protected void Page_Load(object sender, System.EventArgs e)
	{
		Bind();
	}
	protected void Bind()
	{
		string NoticeId = (Request.QueryString["Id"] ?? "").Trim();
		// Only 1 to 10 digits pass, so NoticeId is plain digits before it is joined into the
		// filter text below.
		if (Strings.RegexValid(NoticeId, "^[0-9]{1,10}$"))
		{
			DbFactory dbHelper = new DbFactory();
			IDb dbObj = dbHelper.DriverDb();
			dbObj.Open();
			DataRow rowItem = dbObj.TopRow("NoticeContent,Title,AddTime", "notice", "NoticeId=" + NoticeId + "  AND SiteLanguage=" + Website.GetLanguage() + "", "");
			if (rowItem != null)
			{
				this.Page.Title = string.Format("{0} - {1}", (string)rowItem["Title"], Website.GetHtmlValue("WebsiteTitle"));
				this.SideMenuTitle.Text = GetGlobalResourceObject("WebResourcesGlobal", "NoticeText").ToString();
				this.NoticeTitle.Text = (string)rowItem["Title"];
				// Label.Text renders its value as markup without encoding, so the stored content
				// appears as HTML.
				this.NoticeContent.Text = (string)rowItem["NoticeContent"];
				string indexPath;
				if (Website.IsURLRewriter())
				{
					indexPath = "index_" + Website.GetLanguage() + "." + Website.HTMLExtension();
				}
				else
				{
					indexPath = "Index.aspx?Language=" + Website.GetLanguage();
				}
				this.SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", indexPath, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), GetGlobalResourceObject("WebResourcesGlobal", "NoticeText").ToString());
				// The connection is closed on both branches before Bind returns.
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
}
