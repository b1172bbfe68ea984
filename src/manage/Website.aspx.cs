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
public partial class manage_Website : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.Visible = false;
        // Without the role, the stored values stay visible but cannot be saved.
        if (!ManagerLogin.ValidateRole("C_Website.aspx"))
        {
            Save.Enabled = false;
        }
        if (!IsPostBack)
        {
            // Binding only when not posting back keeps typed edits from being replaced before
            // Save_Click reads them.
            Bind();
        }
    }


    protected void Bind()
    {
        string SiteLanguage = ManageSiteInfo.SiteLanguage();
        string DataFile = Server.MapPath("~/App_Data/Website.xml");
        XmlProvider FileXML = new XmlProvider(DataFile);
        // Save_Click builds the identical XPath string, so the node this reads is the one that
        // later gets changed.
        DataRow Row = FileXML.ReadNode(string.Format("descendant::Info[Language={0}]",SiteLanguage));
        if (Row != null)
        {
            WebsiteName.Text = (string)Row["WebsiteName"];
            WebsiteTitle.Text = (string)Row["WebsiteTitle"];
            KeyWords.Text = (string)Row["KeyWords"];
            Description.Text = (string)Row["Description"];
            CopyRight.Text = (string)Row["CopyRight"];
        }

    }

    protected void Save_Click(object sender, EventArgs e)
    {
        string SiteLanguage = ManageSiteInfo.SiteLanguage();
        string DataFile = Server.MapPath("~/App_Data/Website.xml");
        XmlProvider FileXML = new XmlProvider(DataFile);
        // The first pair stores Language, so a created node carries the value the lookups filter
        // on.
        string[,] values = new string[,] { { "Language", SiteLanguage }, 
                                        {"WebsiteName",WebsiteName.Text},
                                        {"WebsiteTitle",WebsiteTitle.Text},
                                        {"KeyWords",KeyWords.Text},
                                        {"Description",Description.Text},
                                        {"CopyRight",CopyRight.Text}
                                      };
        bool validate = FileXML.ValidateNode(string.Format("descendant::Info[Language={0}]", SiteLanguage));
        if (!validate)
        {
            // No Info node matches this language yet, so a new one is added under Doc.
            FileXML.CreateNode("Doc", "Info", values);
        }
        else
        {
            FileXML.ChangeNode(string.Format("descendant::Info[Language={0}]", SiteLanguage), values);
        }
        Msg.Text = "站点信息配置更新成功！";
        Msg.Visible = true;
    }
}
