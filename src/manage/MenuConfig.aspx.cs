/*
 * Edits the per-language listing settings kept in App_Data/MenuConfig.xml. Page_Load turns off
 * Save for managers without the C_MenuConfig.aspx role. On first load only, Bind fills the text
 * boxes from the MenuConfig node whose Language matches the current site language. Save_Click
 * gathers the same fields plus Language into name/value pairs. It creates a new MenuConfig node
 * under Doc when that language has none yet, and otherwise changes the matching node.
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
using PelsaVio.Data.Xml;

public partial class manage_MenuConfig : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Msg is hidden on every request and shown only by Save_Click after a save.
        Msg.Visible = false;
        if (!ManagerLogin.ValidateRole("C_MenuConfig.aspx"))
        {
            // Without the role the page still loads and shows the stored values; only the save
            // button is turned off.
            Save.Enabled = false;
        }
        // Binding only on the first load keeps the user's edits on postback; rebinding here would
        // overwrite them before Save_Click reads the boxes.
        if (!IsPostBack)
        {
            Bind();
        }
    }

    protected void Bind()
    {
        string SiteLanguage = ManageSiteInfo.SiteLanguage();
        string DataFile = Server.MapPath("~/App_Data/MenuConfig.xml");
        XmlProvider FileXML = new XmlProvider(DataFile);
        // The language is quoted inside the predicate; for a language value en the query is
        // descendant::MenuConfig[Language='en'].
        DataRow Row = FileXML.ReadNode(string.Format("descendant::MenuConfig[Language='{0}']", SiteLanguage));
        // With no node for this language, the boxes keep their markup defaults.
        if (Row != null)
        {
            ArticlePageSize.Text = (string)Row["ArticlePageSize"];
            ArticleDateTimeFormat.Text = (string)Row["ArticleDateTimeFormat"];
            PicRowNum.Text = (string)Row["PicRowNum"];
            PicColumnsNum.Text = (string)Row["PicColumnsNum"];
            PicListWidth.Text = (string)Row["PicListWidth"];
            PicListHeight.Text = (string)Row["PicListHeight"];
            PicListTitleLength.Text = (string)Row["PicListTitleLength"];
            PicListShortContentLength.Text = (string)Row["PicListShortContentLength"];
            PicDetailWidth.Text = (string)Row["PicDetailWidth"];
            PicDetailHeight.Text = (string)Row["PicDetailHeight"];
            ProductRowNum.Text = (string)Row["ProductRowNum"];
            ProductColumnsNum.Text = (string)Row["ProductColumnsNum"];
            ProductListWidth.Text = (string)Row["ProductListWidth"];
            ProductListHeight.Text = (string)Row["ProductListHeight"];
            ProductListTitleLength.Text = (string)Row["ProductListTitleLength"];
            ProductListShortContentLength.Text = (string)Row["ProductListShortContentLength"];
            ProductDetailWidth.Text = (string)Row["ProductDetailWidth"];
            ProductDetailHeight.Text = (string)Row["ProductDetailHeight"];
            MoneyUnit.Text = (string)Row["MoneyUnit"];
            MessageRowNum.Text = (string)Row["MessageRowNum"];
            JobRowNum.Text = (string)Row["JobRowNum"];
            JobDateTimeFormat.Text = (string)Row["JobDateTimeFormat"];
        }

    }


    protected void Save_Click(object sender, EventArgs e)
    {
        string SiteLanguage = ManageSiteInfo.SiteLanguage();
        string DataFile = Server.MapPath("~/App_Data/MenuConfig.xml");
        XmlProvider FileXML = new XmlProvider(DataFile);
        // Each row pairs an XML element name with its value. The first row writes Language, so the
        // node can be found again by the same XPath that Bind and the check below use.
        string[,] values = new string[,] { 
                { "Language", SiteLanguage },
                { "ArticlePageSize", ArticlePageSize.Text }, 
                { "ArticleDateTimeFormat", ArticleDateTimeFormat.Text },
                { "PicRowNum", PicRowNum.Text }, 
                { "PicColumnsNum", PicColumnsNum.Text }, 
                { "PicListWidth", PicListWidth.Text }, 
                { "PicListHeight", PicListHeight.Text },
                { "PicListTitleLength", PicListTitleLength.Text }, 
                { "PicListShortContentLength", PicListShortContentLength.Text }, 
                { "PicDetailWidth", PicDetailWidth.Text }, 
                { "PicDetailHeight", PicDetailHeight.Text }, 
                { "ProductRowNum", ProductRowNum.Text },
                { "ProductColumnsNum", ProductColumnsNum.Text }, 
                { "ProductListWidth", ProductListWidth.Text }, 
                { "ProductListHeight", ProductListHeight.Text },
                { "ProductListTitleLength", ProductListTitleLength.Text }, 
                { "ProductListShortContentLength", ProductListShortContentLength.Text }, 
                { "ProductDetailWidth", ProductDetailWidth.Text }, 
                { "ProductDetailHeight", ProductDetailHeight.Text }, 
                { "MoneyUnit", MoneyUnit.Text },
                { "MessageRowNum", MessageRowNum.Text },
                { "JobRowNum", JobRowNum.Text },
                { "JobDateTimeFormat", JobDateTimeFormat.Text }
            };
        // This uses the same predicate as Bind, so the node written here is the one Bind reads on
        // the next load.
        bool validate = FileXML.ValidateNode(string.Format("descendant::MenuConfig[Language='{0}']", SiteLanguage));
        if (!validate)
        {
            // No node exists yet for this language, so a new MenuConfig element holding all the
            // pairs is added under Doc.
            FileXML.CreateNode("Doc", "MenuConfig", values);
        }
        else
        {
            FileXML.ChangeNode(string.Format("descendant::MenuConfig[Language='{0}']", SiteLanguage), values);
        }
        Msg.Text = "栏目配置更新成功！";
        Msg.Visible = true;
    }
}
