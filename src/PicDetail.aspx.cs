/*
 * Shows one picture entry in detail. PreInit checks FileName and Id from the query string against
 * patterns, then picks the most specific master page that exists, from one named for this entry
 * down to the default. Page_Load reads the display width and height from menu configuration. Bind
 * then loads the picList row for the name, id and site language and fills the title, content, date
 * and large image. It builds the side menu and breadcrumb from the picClass rows of the same menu
 * and applies the permission check that swaps the login panels. Invalid input or a missing row
 * gives a 404.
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
using PelsaVio.Control;


public partial class PicDetail : System.Web.UI.Page
{
    protected SideMenu PageSideMenu;
    protected Literal SiteMapPath;
    protected Label PleaseLogin;
    protected PelsaVio.Control.MemberLogin MemberLogin1;
    protected Panel NoLoginPanel;
    protected Label PicTitle;
    protected System.Web.UI.WebControls.Image BigImage;
    protected Literal PicContent;
    protected Label AddTime;
    protected Panel LoginPanel;

    /// <summary>
    /// Image size in pixels, used when the configured values cannot be parsed.
    /// </summary>
    protected int _width = 100;
    protected int _height = 100;

    protected override void InitializeCulture()
    {
        UICulture = Website.GetUICulture();
    }
    private void Page_PreInit(object sender, EventArgs e)
    {
        string FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string language = Website.GetLanguage();
        string Id = (Request.QueryString["Id"] ?? "").Trim();
        Boolean validFN = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
        // Id may be empty here, so a missing id only skips the per-entry template; Bind needs one
        // to ten digits.
        Boolean validId = Strings.RegexValid(Id, "^[0-9]{0,10}$");
        String path = String.Format("~/Master/{0}", Website.GetUICulture());

        // Search order, e.g. FileName "photos", Id "12", language L: "photos-D2_12_L.master",
        // "photos-D2_L.master", "photos-2_L.master", then PicDetail.master, Page.master and the
        // default Page.master.
        String tem = String.Format("{0}/{1}-D2_{2}_{3}.master", path, FileName, Id, language);
        if (validFN && validId && FSO.FileValid(Server.MapPath(tem)))
        {
            MasterPageFile = tem;
        }
        else
        {
            tem = String.Format("{0}/{1}-D2_{2}.master", path, FileName, language);
            if (validFN && FSO.FileValid(Server.MapPath(tem)))
            {
                MasterPageFile = tem;
            }
            else
            {
                tem = String.Format("{0}/{1}-2_{2}.master", path, FileName, language);
                if (validFN && FSO.FileValid(Server.MapPath(tem)))
                {
                    MasterPageFile = tem;
                }
                else
                {
                    tem = String.Format("{0}/PicDetail.master", path);
                    if (FSO.FileValid(Server.MapPath(tem)))
                    {
                        MasterPageFile = tem;
                    }
                    else
                    {
                        tem = String.Format("{0}/Page.master", path);
                        if (FSO.FileValid(Server.MapPath(tem)))
                        {
                            MasterPageFile = tem;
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
        try
        {
            // Any exception is swallowed, keeping the defaults; if the width parses and the height
            // does not, only the width changes.
            _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicDetailWidth"));
            _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicDetailHeight"));
        }
        catch { }
        Bind();
    }
    protected void Bind()
    {
        //取得FileName
        string FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string Id = (Request.QueryString["Id"] ?? "").Trim();
        // Both values go straight into the query filter, so they must match: the name as in
        // PreInit, the id one to ten digits.
        Boolean valid = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$")
            && Strings.RegexValid(Id, "^[0-9]{1,10}$");
        if (valid)
        {
            DbFactory db = new DbFactory();
            IDb idb = db.DriverDb();
            idb.Open();
            DataRow dataRow = idb.TopRow("MenuId,ClassName,PicClassId,Title,PicContent,PicPathBig,AddTime,PicShortContent", 
                "picList", String.Format("FileName='{0}' AND PicId={1}  AND SiteLanguage={2}", FileName, Id, Website.GetLanguage()), "");
            if (dataRow != null)
            {
                //日期格式化
                String dateFormat = Website.GetMenuConfigHtmlValue("PicDateTimeFormat");
                // The title reads entry title, class name, then site title, following the {2},
                // {0}, {1} placeholder order.
                this.Page.Title = String.Format("{2} - {0} - {1}", (string)dataRow["ClassName"], Website.GetHtmlValue("WebsiteTitle"), (string)dataRow["Title"]);

                //文档标题
                PicTitle.Text = (string)dataRow["Title"];
                //文档标内容
                PicContent.Text = (string)dataRow["PicContent"];
                //日期
                AddTime.Text = Convert.ToDateTime((string)dataRow["AddTime"]).ToString(dateFormat);
                //大图
                BigImage.ImageUrl = (string)dataRow["PicPathBig"];
                BigImage.Width = _width;
                BigImage.Height = _height;
                //侧边栏菜单
                DataTable dataTable = idb.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", String.Format("MenuId={0}", (string)dataRow["MenuId"]), "OrderId ASC");
                PageSideMenu.MenuAttributer = "pic";
                PageSideMenu.DataSource = dataTable;
                PageSideMenu.DataBind();

                //导向首页
                string link;
                if (Website.IsURLRewriter())
                {
                    link = String.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
                }
                else
                {
                    link = String.Format("Index.aspx?Language={0}", Website.GetLanguage());
                }

                //导航
                SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>{2}&gt;{3}", link, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), Function.PopulateSiteMapPath(dataTable, "ClassName", "PicClassId", "ParentId", (string)dataRow["PicClassId"], "FileName", "2"), GetGlobalResourceObject("WebResourcesGlobal", "SiteMapPathContentText").ToString());

                //请先登录
                PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
                //查加密字段
                DataRow dataRowMenu = idb.TopRow("Encrypt", "menu", String.Format("MenuId={0}", (String)dataRow["MenuId"]), "");
                // The permission key is "2_", the class id and "_b", e.g. class 5 gives "2_5_b"; a
                // true RoleValidate result shows NoLoginPanel and hides LoginPanel.
                String requestChar = String.Format("2_{0}_b", (string)dataRow["PicClassId"]);
                //分辨权限
                if (PelsaVio.Web.MemberLogin.RoleValidate((string)dataRowMenu["Encrypt"], requestChar))
                {
                    NoLoginPanel.Visible = true;
                    LoginPanel.Visible = false;
                }

                // The connection is closed on both branches, before returning or before sending
                // the 404.
                idb.Close();
            }
            else
            {
                idb.Close();
                Website.Response404();
            }
        }
        else
        {
            Website.Response404();
        }
    }
}
