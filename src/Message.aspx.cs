/*
 * Shows a configurable message form and stores submissions. The FileName query value, once it
 * passes a lowercase-name pattern, selects both a master page and the messageConfig row for the
 * current language. Bind builds one text box per configured field into MessageTable, each with
 * optional required and regular-expression validators. Bind runs on every request, including
 * postbacks, so the dynamic boxes exist again when SubmitButton_Click reads them by ID. Hidden
 * fields carry the field count and menu id from Bind to the click handler, which inserts one
 * message row with fifteen field slots.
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

public partial class Message : System.Web.UI.Page
{
    protected Label SideMenuTitle;
    protected HyperLink AddMessage;
    protected HyperLink MessageList;
    protected HtmlGenericControl MessageListLi;
    protected Literal SiteMapPath;
    protected Label PleaseLogin;
    protected PelsaVio.Control.MemberLogin MemberLogin1;
    protected Panel NoLoginPanel;
    protected Literal PageMainContentTitle;
    protected Label RequiredLabel1;
    protected Literal MessageTitleLiteral;
    protected TextBox MessageTitle;
    protected RequiredFieldValidator MessageTitleRequired;
    protected Label RequiredLabel2;
    protected Literal MessageContentLiteral;
    protected TextBox MessageContent;
    protected RequiredFieldValidator MessageContentRequired;
    /// <summary>
    /// Set in Bind and read back on submit: the number of dynamic fields and the menu the message
    /// belongs to.
    /// </summary>
    protected HiddenField FieldNum;
    protected HiddenField MenuId;
    protected HiddenField IsMessageSubmit;
    protected Button SubmitButton;
    protected Table MessageTable;
    protected Panel LoginPanel;
    protected Literal SendMsgLiteral;
    protected Panel MessageSendPanel;

    protected override void InitializeCulture()
    {
        UICulture = Website.GetUICulture();
    }
    private void Page_PreInit(object sender, EventArgs e)
    {
        //取得FileName
        string FileName = (Request.QueryString["FileName"] ?? "").Trim();
        string language = Website.GetLanguage();
        // The name may hold only lowercase letters, digits and underscores, up to 30 characters;
        // an empty name also matches.
        Boolean validFN = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
        //不用FormView样式的模板
        String path = String.Format("~/Master/{0}", Website.GetUICulture());
        // Looks first for a template named after the message page, e.g. FileName "contact" gives
        // "contact-4_" plus the language and ".master". It then tries Message.master, then
        // Page.master, then the default Page.master; an invalid name skips the first step.
        String tem = String.Format("{0}/{1}-4_{2}.master", path, FileName, language);
        if (validFN && FSO.FileValid(Server.MapPath(tem)))
        {
            MasterPageFile = tem;
        }
        else
        {
            tem = String.Format("{0}/Message.master", path);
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
    protected void Page_Load(object sender, EventArgs e)
    {
        MaintainScrollPositionOnPostBack = true;
        // Bind is called on postbacks too: the dynamic text boxes and validators must be recreated
        // before the click event so they receive the posted text, take part in IsValid and can be
        // found by FindControl.
        Bind();
    }

    protected void Bind()
    {
        string FileName = (Request.QueryString["FileName"] ?? "").Trim();

        Boolean validFN = Strings.RegexValid(FileName, "^[a-z0-9_]{0,30}$");
        // A name failing the pattern gets Website.Response404 instead of a form.
        if (validFN)
        {
            //设置"发表留言"和"留言列表"的链接
            if (Website.IsURLRewriter())//伪静态开启时
            {
                // With rewriting on, the form link uses the "-4_" form and the list link the
                // "-L4_" form, e.g. "contact-4_" plus language and extension; otherwise they point
                // at Message.aspx and MessageList.aspx with query values.
                AddMessage.NavigateUrl = String.Format("{0}-4_{1}.{2}", FileName, Website.GetLanguage(), Website.HTMLExtension());
                MessageList.NavigateUrl = String.Format("{0}-L4_{1}.{2}", FileName, Website.GetLanguage(), Website.HTMLExtension());
            }
            else
            {
                AddMessage.NavigateUrl = String.Format("~/Message.aspx?FileName={0}&Language={1}", FileName, Website.GetLanguage());
                MessageList.NavigateUrl = String.Format("~/MessageList.aspx?FileName={0}&Language={1}", FileName, Website.GetLanguage());
            }
            DbFactory db = new DbFactory();
            IDb idb = db.DriverDb();
            idb.Open();
            try
            {
                // Loads the message page's configuration for this name and site language; no row
                // means a 404 response.
                DataRow messageConfig = idb.TopRow("*", "messageConfig", String.Format("FileName='{0}' AND SiteLanguage={1} ", FileName, Website.GetLanguage()), "");
                if (messageConfig != null)
                {
                    string MenuName = (string)messageConfig["MenuName"];
                    Page.Title = String.Format("{0} - {1}", MenuName, Website.GetHtmlValue("WebsiteTitle"));
                    SideMenuTitle.Text = MenuName;
                    PageMainContentTitle.Text = MenuName;
                    //要展示的栏目数
                    int fieldNum = Convert.ToInt32((string)messageConfig["FieldNum"]);
                    FieldNum.Value = fieldNum.ToString();
                    MenuId.Value = (string)messageConfig["MenuId"];

                    // A Secrecy value of "2" hides the message list link item.
                    if ((string)messageConfig["Secrecy"] == "2")
                    {
                        MessageListLi.Visible = false;
                    }
                    // For field i, the config row supplies label "Field{i}", flag "Required{i}",
                    // pattern "RegularExpression{i}" and message "RegularExpressionMsg{i}". The
                    // same names become control IDs, so the validators can target the box by its
                    // ID.
                    for (Int32 i = 0; i < fieldNum; i++)
                    {
                        //新增行
                        TableRow tr = new TableRow();
                        //新增框标题单元格
                        TableCell labelCell = new TableCell();
                        //新增框单元格
                        TableCell textCell = new TableCell();

                        //动态控件的ID
                        String FieldId = "Field" + i.ToString();
                        String RequiredId = "Required" + i.ToString();
                        String rxId = "RegularExpression" + i.ToString();
                        String rxMsgId = "RegularExpressionMsg" + i.ToString();

                        //新增文本框
                        TextBox tb = new TextBox();
                        tb.ID = FieldId;
                        textCell.Controls.Add(tb);
                        // The label starts as the configured text plus a localized colon; for a
                        // required field, a span with class requiredLabel is later put in front of
                        // it.
                        String labelText = (string)messageConfig[FieldId] + GetLocalResourceObject("Colon.Text");
                        //若要求必需
                        if (System.Convert.ToBoolean((string)messageConfig[RequiredId]))
                        {
                            //新增必需验证控件
                            RequiredFieldValidator rfv = new RequiredFieldValidator();
                            // Convert.ToBoolean accepts "True" or "False" in any case; a null
                            // column reads as false and other text throws.
                            rfv.ID = RequiredId;
                            rfv.Display = ValidatorDisplay.Dynamic;
                            rfv.ControlToValidate = FieldId;
                            rfv.ErrorMessage = GetLocalResourceObject("RequiredFieldValidator.ErrorMessage").ToString();
                            textCell.Controls.Add(rfv);
                            labelText = String.Format("<span class=\"requiredLabel\">{0}</span>{1}",
                                GetLocalResourceObject("RequiredLabel.Text"), labelText);
                        }
                        // A regular-expression validator is added only when the pattern column is
                        // non-empty; its error text comes from the matching message column.
                        String rxValue = (string)messageConfig[rxId];
                        //若有正则验证
                        if (rxValue != null && rxValue != "")
                        {
                            //新增正则验证控件
                            RegularExpressionValidator rxv = new RegularExpressionValidator();
                            rxv.ID = rxId;
                            rxv.ControlToValidate = FieldId;
                            rxv.ErrorMessage = (string)messageConfig[rxMsgId];
                            rxv.Display = ValidatorDisplay.Dynamic;
                            rxv.ValidationExpression = rxValue;
                            textCell.Controls.Add(rxv);
                        }
                        labelCell.Text = labelText;
                        tr.Cells.Add(labelCell);
                        tr.Cells.Add(textCell);
                        // AddAt(i + 1) keeps the table's first row on top and places fields in
                        // config order: field 0 at row index 1, field 1 at 2, and so on.
                        MessageTable.Rows.AddAt(i + 1, tr);
                    }
                    String link;
                    if (Website.IsURLRewriter())
                    {
                        link = String.Format("index_{0}.{1}", Website.GetLanguage(), Website.HTMLExtension());
                    }
                    else
                    {
                        link = String.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    //导航
                    SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", link, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), MenuName);


                    //请先登录
                    PleaseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PleaseLoginText").ToString();
                    //查加密字段
                    DataRow dataRowMenu = idb.TopRow("Encrypt", "menu", String.Format("MenuId={0}", (String)messageConfig["MenuId"]), "");
                    // The permission key is "4_", the config id and "_b", e.g. id 7 gives "4_7_b".
                    // It is checked against the menu's Encrypt value, and a true result shows
                    // NoLoginPanel and hides LoginPanel.
                    String requestChar = String.Format("4_{0}_b", (string)messageConfig["MessageConfigId"]);
                    //分辨权限
                    if (PelsaVio.Web.MemberLogin.RoleValidate((string)dataRowMenu["Encrypt"], requestChar))
                    {
                        NoLoginPanel.Visible = true;
                        LoginPanel.Visible = false;
                    }
                }
                else
                {
                    // With no config row, both panels are hidden and a 404 is sent.
                    NoLoginPanel.Visible = false;
                    LoginPanel.Visible = false;
                    idb.Close();
                    Website.Response404();
                }
            }
            finally
            {
                // Runs on every path, including exceptions, so the connection opened above is
                // closed.
                idb.Close();
            }
        }
        else
        {
            Website.Response404();
        }
    }


    protected void SubmitButton_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            // Reads the field count Bind stored in the hidden field.
            int fieldNum = Convert.ToInt32(FieldNum.Value);
            // The message table has exactly fifteen field columns, so slots past the configured
            // count stay empty.
            String[] strFields = new String[15] { 
                "", "", "", "", "", "",
                "", "", "", "", "", "", 
                "", "", ""
            };

            // With fieldNum 3, Field0 to Field2 come from the text boxes and Field3 to Field14 are
            // empty; a count above 15 uses only the first fifteen boxes.
            for (int i = 0; i < 15; i++)
            {
                if (i < fieldNum)
                {
                    TextBox tb = (TextBox)MessageTable.FindControl("Field" + i.ToString());
                    strFields[i] = tb.Text;
                }
                else
                {
                    strFields[i] = "";
                }
            }

            // Anonymous messages store member id "0"; logged-in members store their session id.
            String memberId = "0";
            //判断是否登录
            if (PelsaVio.Web.MemberLogin.Validate())
            {
                memberId = (string)Session["MemberId"];
            }

            DbFactory db = new DbFactory();
            IDb idb = db.DriverDb();
            idb.Open();
            try
            {
                // Each row is column, value, type name and size. Content loses leading and
                // trailing newline characters and each CRLF becomes <br />, so "a\r\nb\r\n" is
                // saved as "a<br />b". AddTime is the server's current time as text, and Answer
                // starts empty.
                String[,] add = new String[22, 4] 
                { 
                    {"MenuId",MenuId.Value,"NVarChar","0"},
                    {"Title",MessageTitle.Text,"NVarChar","0"},
                    {"MessageContent",MessageContent.Text.Trim(new char[]{'\n','\r'}).Replace("\r\n","<br />"),"NVarChar","0"},
                    {"AddTime",DateTime.Now.ToString(),"DateTime","0"},
                    {"AddIp",Function.GetIP(),"NVarChar","0"},
                    {"Answer","","NVarChar","0"},
                    {"MemberId",memberId,"int","0"}, 
                    {"Field0",strFields[0],"NVarChar","0"}, 
                    {"Field1",strFields[1],"NVarChar","0"},
                    {"Field2",strFields[2],"NVarChar","0"}, 
                    {"Field3",strFields[3],"NVarChar","0"}, 
                    {"Field4",strFields[4],"NVarChar","0"}, 
                    {"Field5",strFields[5],"NVarChar","0"}, 
                    {"Field6",strFields[6],"NVarChar","0"},
                    {"Field7",strFields[7],"NVarChar","0"}, 
                    {"Field8",strFields[8],"NVarChar","0"}, 
                    {"Field9",strFields[9],"NVarChar","0"}, 
                    {"Field10",strFields[10],"NVarChar","0"}, 
                    {"Field11",strFields[11],"NVarChar","0"}, 
                    {"Field12",strFields[12],"NVarChar","0"}, 
                    {"Field13",strFields[13],"NVarChar","0"}, 
                    {"Field14",strFields[14],"NVarChar","0"}         
                };
                idb.Insert("message", add);
            }
            finally
            {
                idb.Close();
            }
            // After a successful insert, only the sent-confirmation panel shows.
            MessageSendPanel.Visible = true;
            NoLoginPanel.Visible = false;
            LoginPanel.Visible = false;
        }
    }
}
