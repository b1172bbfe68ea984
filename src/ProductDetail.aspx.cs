/*
 * Renders one product page in the current site language. InitializeCulture sets the UI culture
 * first. Page_PreInit then picks a master page from that culture's theme folder, trying the most
 * specific file names before general ones. Page_Load reads display settings and calls Bind, which
 * loads the product row, the attribute labels, the product classes for the side menu and
 * breadcrumb, and the menu's role value, over one connection. Query values FileName and Id are
 * read and checked separately in PreInit and in Bind, and invalid values or a missing product end
 * in Website.Response404.
 */
using System;
using System.Text;
using System.Data;
using PelsaVio.Data;
using PelsaVio.Web;
using PelsaVio.Control;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class ProductDetail : System.Web.UI.Page
{
    //容器图片宽
    protected int _width = 100;
    //容器图片高
    protected int _height = 100;
    protected string _moneyUnit = "￥";

    /// <summary>
    /// ASP.NET calls this before Page_PreInit, so the local and global resource lookups in Bind
    /// resolve against the culture set here.
    /// </summary>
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

        // Both patterns accept empty strings here, and they keep slashes and dots out of the
        // composed path before it reaches MapPath. Example: FileName "phones", Id "12" and
        // language 1 try "phones-D3_12_1.master", then "phones-D3_1.master", then
        // "phones-3_1.master" under the culture folder.
        bool _validName = Strings.RegexValid(_FileName, "^[a-z0-9_]{0,30}$") && Strings.RegexValid(_Id, "^[0-9]{0,10}$");

        string _newMasterPageFile = _urlUICulture + "/" + _FileName + "-D3_" + _Id + "_" + _SiteLanguage + ".master";
        if (_validName && FSO.FileValid(Server.MapPath(_newMasterPageFile)))
        {
            MasterPageFile = _newMasterPageFile;
        }
        else
        {
            _newMasterPageFile = _urlUICulture + "/" + _FileName + "-D3_" + _SiteLanguage + ".master";
            if (_validName && FSO.FileValid(Server.MapPath(_newMasterPageFile)))
            {
                MasterPageFile = _newMasterPageFile;
            }
            else
            {
                _newMasterPageFile = _urlUICulture + "/" + _FileName + "-3_" + _SiteLanguage + ".master";
                if (_validName && FSO.FileValid(Server.MapPath(_newMasterPageFile)))
                {
                    MasterPageFile = _newMasterPageFile;
                }
                else
                {
                    // The last fallbacks do not use query values, so they skip the _validName
                    // check. The default master at the end is assigned without checking that it
                    // exists.
                    _newMasterPageFile = _urlUICulture + "/ProductDetail.master";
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
        try
        {
            // If a setting is missing or not an integer, Convert throws and the rest of the block
            // is skipped, keeping the field defaults for what was not yet set. For example, if
            // ProductDetailHeight fails, the new width is kept, the height stays 100 and the unit
            // stays "￥".
            _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductDetailWidth"));
            _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("ProductDetailHeight"));
            _moneyUnit = Website.GetMenuConfigHtmlValue("MoneyUnit");
        }
        catch { }
        // Bind runs on every request, postbacks included.
        Bind();
    }

    protected void Bind()
    {
        //获取Url参数
        string _FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string _ProductId = (Request.QueryString["Id"] ?? "").Trim();

        //url参数格式验证
        bool _validFileName = Strings.RegexValid(_FileName, "^[a-z0-9_]{0,30}$");
        // Unlike PreInit, Id must have at least one digit, so an empty Id gets a 404 and never
        // reaches the query.
        bool _validId = Strings.RegexValid(_ProductId, "^[0-9]{1,10}$");
        if (_validFileName && _validId)
        {
            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            // The connection opens outside the try, and the finally block closes it even when a
            // cast or lookup inside throws.
            _db.Open();

            try
            {
                // The row must match FileName, ProductId and the site language together, so the
                // same id under another file name or language is answered with a 404.
                DataRow _dr = _db.TopRow("ClassName,MenuId,ProductName,Price,ProductNumber,ProductClassId,ProductId,ProductContent,ProductShortContent,PicPathSmall,PicPathBig,AddTime,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "productList", "FileName='" + _FileName + "' AND ProductId=" + _ProductId + "  AND SiteLanguage=" + Website.GetLanguage(), "");
                if (_dr != null)
                {
                    string _dateTimeFormat = Website.GetMenuConfigHtmlValue("ProductDateTimeFormat");

                    Page.Title = (string)_dr["ProductName"] + " - " + (string)_dr["ClassName"] + " - " + Website.GetHtmlValue("WebsiteTitle");
                    ProductTitle.Text = (string)_dr["ProductName"];
                    ClassName.Text = (string)_dr["ClassName"];
                    ProductNumber.Text = (string)_dr["ProductNumber"];
                    // Price is stored as text, parsed to a float and formatted with ".00": "12.5"
                    // shows as "￥12.50", and 0.5 shows as "￥.50" because the format has no leading
                    // digit.
                    Price.Text = _moneyUnit + (Convert.ToSingle((string)_dr["Price"])).ToString(".00");
                    ProductShortContent.Text = (string)_dr["ProductShortContent"];
                    ProductContent.Text = (string)_dr["ProductContent"];
                    BigImage.ImageUrl = (string)_dr["PicPathBig"];
                    BigImage.Width = _width;
                    BigImage.Height = _height;

                    // Returning the CartOpen result from onclick lets the script cancel the
                    // button's postback.
                    CartButton.Attributes.Add("OnClick", "return CartOpen(" + _ProductId + "," + Website.GetLanguage() + ");");

                    // Attribute labels come from the product's menu configuration, and
                    // AttributeNum says how many AttributeN columns are in use.
                    DataRow _drAttribute = _db.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", "MenuId=" + (string)_dr["MenuId"], "");

                    StringBuilder _htmlAttributer = new StringBuilder();
                    // Indexes run from 0 to AttributeNum-1 and must name one of the columns
                    // Attribute0 to Attribute14 selected above. With AttributeNum 3, three blocks
                    // are emitted, for Attribute0, Attribute1 and Attribute2.
                    for (int i = 0; i < Convert.ToInt32(_drAttribute["AttributeNum"]); i++)
                    {
                        // {0} is the label, {1} the localized colon, {2} the product's value and
                        // {3} the index, which gives each span a numbered CSS class such as
                        // attributeLabel0.
                        _htmlAttributer.AppendFormat("<div>\n<span class=\"attributeLabel{3}\">{0}{1}</span>\n<span class=\"attribute{3}\">{2}</span>\n</div>\n", (string)_drAttribute["Attribute" + i.ToString()], this.GetLocalResourceObject("Colon.Text").ToString(), (string)_dr["Attribute" + i.ToString()], i.ToString());
                    }
                    AttributeLiteral.Text = _htmlAttributer.ToString();

                    // The same class table, sorted by OrderId, feeds both the side menu and the
                    // breadcrumb below.
                    DataTable _dt = _db.DataTable("ClassName,FileName,ParentId,ProductClassId", "productClass", "MenuId=" + (string)_dr["MenuId"], "OrderId ASC");
                    PageSideMenu.MenuAttributer = "Product";
                    PageSideMenu.DataSource = _dt;
                    PageSideMenu.DataBind();

                    //首页   网站地图主栏目
                    string _indexURL;
                    if (Website.IsURLRewriter())
                    {
                        _indexURL = "index_" + Website.GetLanguage() + "." + Website.HTMLExtension();
                    }
                    else
                    {
                        _indexURL = "Index.aspx?Language=" + Website.GetLanguage();
                    }
                    // The breadcrumb is the home link, then the class path built from the same
                    // table starting at the product's ProductClassId, then a fixed content label.
                    SiteMapPath.Text = "<a href=\"" + _indexURL + "\" >" + this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName") + "</a>" + Function.PopulateSiteMapPath(_dt, "ClassName", "ProductClassId", "ParentId", (string)_dr["ProductClassId"], "FileName", "3") + "&gt;" + this.GetGlobalResourceObject("WebResourcesGlobal", "SiteMapPathContentText").ToString();//网站地图

                    PleaseLogin.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();

                    //登录权限验证
                    DataRow _drRole = _db.TopRow("Encrypt", "menu", "MenuId=" + (string)_dr["MenuId"], "");
                    // The role key is "3_" plus the product class, so class 7 gives "3_7_b". It is
                    // checked against the menu's Encrypt value. When RoleValidate returns true,
                    // the guest panel is shown and the member panel hidden; otherwise both keep
                    // their markup settings.
                    string _encrypt = "3_" + (string)_dr["ProductClassId"] + "_b";
                    if (PelsaVio.Web.MemberLogin.RoleValidate((string)_drRole["Encrypt"], _encrypt))
                    {
                        NoLoginPanel.Visible = true; //游客登录页面层
                        LoginPanel.Visible = false; //会员登录用户层
                    }
                }
                else
                {
                    Website.Response404();
                }
            }
            finally
            {
                _db.Close();
            }
        }
        else
        {
            Website.Response404();
        }

    }
}
