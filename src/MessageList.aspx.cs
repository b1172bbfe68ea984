/*
 * Shows the messages of one message menu, found by the FileName in the query string. PreInit picks
 * the master page and Page_Load sets up the pager. Bind reads the menu's messageConfig row, sets
 * titles, links and breadcrumb, chooses the messages from its Secrecy value and binds one page of
 * them to the repeater. The repeater handlers then hide table rows in each item using the same
 * config row, so they rely on Bind having set it first.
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
///在线留言列表
/// </summary>
public class MessageList : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	protected DataRow myConfigDataRow;
	protected Label SideMenuTitle;
	protected HyperLink AddMessageLink;
	protected HyperLink MessageListLink;
	protected HtmlGenericControl MessageListLi;
	protected Literal SiteMapPath;
	protected Label PleaseLogin;
	protected PelsaVio.Control.MemberLogin MemberLogin1;
	protected Panel NoLoginPanel;
	protected Literal PageMainContentTitle;
	protected Repeater MessageListRepeater;
	protected AspNetPager MessageListPager;
	protected Panel LoginPanel;
	protected override void InitializeCulture()
	{
		UICulture = Website.GetUICulture();
	}
	private void Page_PreInit(object sender, EventArgs e)
	{
		// Takes the first master that FSO.FileValid accepts: ~/Master/{UI
		// culture}/{FileName}-L4_{language}.master, then MessageList.master, then Page.master in
		// that culture folder. Failing all three, it uses the default Page.master.
		string fileName = (Request.QueryString["FileName"] ?? "").Trim();
		string SiteLanguage = Website.GetLanguage();
		string MasterVirPath = @"~/Master/" + Website.GetUICulture();
		string Master = @"" + MasterVirPath + "/" + fileName + "-L4_" + SiteLanguage + ".master";
		if (FSO.FileValid(Server.MapPath(Master)))
		{
			MasterPageFile = Master;
		}
		else
		{
			Master = @"" + MasterVirPath + "/MessageList.master";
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
		this.MessageListPager.EnableUrlRewriting = Website.IsURLRewriter();
		// The pager puts the page number in place of {0} in rewritten URLs.
		this.MessageListPager.UrlRewritePattern = "./%FileName%-L4_%Language%_{0}." + Website.HTMLExtension();
		this.MessageListPager.RecordCount = 583640;
		this.MessageListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
		this.MessageListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
		this.MessageListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();
		try
		{
			// A missing or non-numeric setting is swallowed here and leaves the pager's own
			// PageSize in place.
			this.MessageListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("MessageRowNum"));
		}
		catch
		{

		}
		if (IsPostBack)
		{
			Bind();
		}


	}
	protected void Bind()
	{

		string fileName = (Request.QueryString["FileName"] ?? "").Trim();
		// Only when fileName passes Strings.RegexValid against this pattern (0 to 30 lowercase
		// letters, digits or underscores) does Bind go on; otherwise it answers 404.
		if (Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$"))
		{
			if (Website.IsURLRewriter())
			{
				this.AddMessageLink.NavigateUrl = fileName + "-4_" + Website.GetLanguage() + "." + Website.HTMLExtension();
				this.MessageListLink.NavigateUrl = fileName + "-L4_" + Website.GetLanguage() + "." + Website.HTMLExtension();
			}
			else
			{
				this.AddMessageLink.NavigateUrl = "~/Message.aspx?FileName=" + fileName + "&Language=" + Website.GetLanguage();
				this.MessageListLink.NavigateUrl = "~/MessageList.aspx?FileName=" + fileName + "&Language=" + Website.GetLanguage();
			}

			//获取配置信息
			DbFactory dbHelper = new DbFactory();
			IDb dbObj = dbHelper.DriverDb();
			dbObj.Open();
			this.myConfigDataRow = dbObj.TopRow("*", "messageConfig", "FileName='" + fileName + "' AND SiteLanguage=" + Website.GetLanguage() + " ", "");
			if (myConfigDataRow != null)
			{
				string MenuName = (string)myConfigDataRow["MenuName"];
				this.Page.Title = string.Format("{0} - {1}", MenuName, Website.GetHtmlValue("WebsiteTitle"));
				this.SideMenuTitle.Text = MenuName;
				this.PageMainContentTitle.Text = MenuName;
				string Secrecy = (string)myConfigDataRow["Secrecy"];
				string MenuId = (string)myConfigDataRow["MenuId"];
				string SqlWhereString;
				// Secrecy "2" hides the list link and repeater and counts MenuId '0' instead of
				// this menu. "1" lists only messages with IsAuditing '1', and any other value
				// lists every message of the menu.
				if (Secrecy == "2")
				{
					this.MessageListLi.Visible = false;
					this.MessageListRepeater.Visible = false;
					SqlWhereString = "MenuId='0' ";
				}
				else if (Secrecy == "1")
				{
					SqlWhereString = "MenuId=" + MenuId + " AND IsAuditing='1' ";
				}
				else
				{
					SqlWhereString = "MenuId=" + MenuId + " ";
				}
				// The total is set before the page is read, so the pager knows how many pages
				// there are.
				this.MessageListPager.RecordCount = dbObj.Scalar("count(MessageId)", "message", SqlWhereString);
				DataTable dataTableItem = dbObj.DataTablePageSplit("*", "message", SqlWhereString, "MessageId DESC", this.MessageListPager.CurrentPageIndex.ToString(), this.MessageListPager.PageSize.ToString(), "MessageId");
				this.MessageListRepeater.DataSource = dataTableItem;
				this.MessageListRepeater.DataBind();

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
				PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
				DataRow menuItem = dbObj.TopRow("Encrypt", "menu", "MenuId=" + (string)myConfigDataRow["MenuId"] + "", "");
				string roleRule = "4_" + (string)myConfigDataRow["MessageConfigId"] + "_a";
				// When RoleValidate passes for rule 4_{MessageConfigId}_a against the menu's
				// Encrypt value, NoLoginPanel is shown and LoginPanel hidden; otherwise both keep
				// their visibility from the markup.
				if (MemberLogin.RoleValidate((string)menuItem["Encrypt"], roleRule))
				{
					NoLoginPanel.Visible = true;
					LoginPanel.Visible = false;
				}
				dbObj.Close();
			}
			else
			{
				// The connection is closed before the 404 answer on this path too.
				dbObj.Close();
				Website.Response404();
			}
		}
		else
		{
			Website.Response404();
		}
	}
	protected void MessageListPager_PageChanged(Object src, EventArgs e)
	{
		Bind();
	}
	protected void MessageListPager_PageChanging(Object src, PageChangingEventArgs e)
	{
		// Storing the new index here lets Bind, run from PageChanged, read that page.
		MessageListPager.CurrentPageIndex = e.NewPageIndex;
	}
	protected void MessageListRepeater_ItemCreated(object sender, RepeaterItemEventArgs e)
	{
		int FieldNum = Convert.ToInt32((string)myConfigDataRow["FieldNum"]);
		Table MessageTable = (Table)e.Item.FindControl("MessageTable");
		// Hides rows FieldNum+1 through 15: with FieldNum 3, rows 4 to 15 are hidden, and a
		// FieldNum of 15 or more hides none.
		for (int i = FieldNum; i < 15; i++)
		{
			MessageTable.Rows[i + 1].Visible = false;
		}
	}
	protected void MessageListRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
	{
		Table MessageTable = (Table)e.Item.FindControl("MessageTable");
		string answer = ((Literal)MessageTable.FindControl("Answer")).Text;
		// An empty Answer literal hides row 17 of the item's table.
		if (answer == null || answer == "")
		{
			MessageTable.Rows[17].Visible = false;
		}
	}
}
