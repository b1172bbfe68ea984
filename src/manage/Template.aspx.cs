/*
 * Runs an admin page that lists the template folders stored under App_Data/Template in a paged
 * grid, ticks the one named in DefaultTemplate.txt, and lets a manager enable, update or delete a
 * template if their roles allow it. Enabling and updating do the same work: TemplateEnabled clears
 * ~/Master, copies the chosen template into it and turns each top-level .htm file into a .master
 * file through ParseTemplate. If that fails, the page schedules an automatic postback of the same
 * button after five seconds. A counter in the "tmplate" cookie limits how many times this retry
 * happens.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using PelsaVio.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using PelsaVio.Web;

public partial class manage_Template : System.Web.UI.Page
{
    /// <summary>
    /// Folder name of the active template. It is re-read from DefaultTemplate.txt on every request,
    /// because RowDataBound compares against it whenever the grid rebinds. TemplateEnabled
    /// overwrites it before rebinding, so the tick moves to the new row in the same response.
    /// </summary>
    protected string _defaultTemplate;
    protected string _strCMD;

    protected void Page_Load(object sender, EventArgs e)
    {
        Msg.CssClass = "msg";

        // This runs on postbacks as well as the first load, because paging and the command
        // handlers call Bind again.
        _defaultTemplate = FSO.ReadFile(Server.MapPath("~/App_Data/DefaultTemplate.txt")).ToString().Trim();
        // Msg is hidden by default and only the command handlers make it visible again.
        Msg.Visible = false;
        if (!IsPostBack)
        {
            Bind();
                // The first plain load resets the retry counter that RowCommand reads back from
                // the request. The cookie lasts one day.
                Response.Cookies["tmplate"]["TemplateNum"] = "0";
                Response.Cookies["tmplate"].Expires = DateTime.Now.AddDays(1);
        }
    }
    protected void Bind()
    {
        string _path = Server.MapPath("~/App_Data/Template/");
        System.Collections.SortedList _templateSList = FSO.FolderList(_path);
        // The grid is bound straight to the list FSO.FolderList returns for the template folder,
        // so each row corresponds to one folder.
        TemplateList.DataSource = _templateSList;
        TemplateList.DataBind();
    }
    protected void TemplateList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Rebinding is required here, because the data source is not kept between requests.
        TemplateList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void TemplateList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //设置默认模板提示
        Label TemplateFolderLabel = (Label)e.Row.Cells[0].FindControl("TemplateFolderLabel");
        // Only rows whose template holds this label, which are the data rows, get the tick. Header
        // and pager rows return null and are skipped.
        if (TemplateFolderLabel != null)
        {
            string _folder = TemplateFolderLabel.Text;
            CheckBox TemplateCheckBox = (CheckBox)e.Row.FindControl("TemplateCheckBox");
          
            // The comparison is exact and case-sensitive after trimming, so a folder whose case
            // differs from the stored name is not ticked.
            if (_folder == _defaultTemplate.Trim())
            {
                TemplateCheckBox.Checked = true;
            }
        }


        Button EnabledBt = (Button)e.Row.FindControl("EnabledBt");
        Button UpdateBt = (Button)e.Row.FindControl("UpdateBt");
        Button DelBt = (Button)e.Row.FindControl("DelBt");
        // A non-null DelBt is used as the test for a data row, and the other two buttons are then
        // assumed to exist. Role codes a, b and c guard enable, update and delete. RowCommand
        // checks the same codes again, because disabling a button only changes the rendered page.
        if(DelBt!=null)
        {
            if (!ManagerLogin.ValidateRole("D_Template.aspx_a"))
            { EnabledBt.Enabled = false; }
            if (!ManagerLogin.ValidateRole("D_Template.aspx_b"))
            { UpdateBt.Enabled = false; }
            if (!ManagerLogin.ValidateRole("D_Template.aspx_c"))
            { DelBt.Enabled = false; }
        }
    }

    protected void TemplateList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        //调用相应的命令，用户自定义的命令用RowCommand来响应  
        string commandName = e.CommandName;//获取命令名称，命令名称是在模板列定义的Button的CommandName属性中定义的  
        //语法(GridViewCommandEventArgs.CommandArgument 属性)：获取与该命令相关联的参数  返回类型：System.Object    需要强制转换成String 
        string commandArgument = e.CommandArgument.ToString();
        switch (commandName)
        {
            case "TemplateEnabled":
                if (!ManagerLogin.ValidateRole("D_Template.aspx_a"))
                { Msg.CssClass = "errorMsg"; Msg.Text = "您无此权限"; Msg.Visible = true; MsgUpdatePanel.Update(); return; }
                try
                {
                    TemplateEnabled(commandArgument);
                  
                    Msg.Text = "模板启用成功！";
                      Response.Cookies["tmplate"]["TemplateNum"] = "0";
                }

                catch
                {
                    // Retry count, traced: the first failure turns the stored "0" into 1 and saves
                    // it. Each automatic retry that fails adds one. When the stored value is
                    // already 5, n becomes 6, and the handler gives up and resets the counter. So
                    // a template gets at most six attempts in total.
                    int n = Convert.ToInt32(Request.Cookies["tmplate"]["TemplateNum"].ToString().Trim());
                    n++;
                    if (n > 5)
                    {
                        Msg.CssClass = "errorMsg";
                        Msg.Text = "失败！网站目录无写入修改权限。";
                        Response.Cookies["tmplate"]["TemplateNum"] = "0";
                        Msg.Visible = true;
                        MsgUpdatePanel.Update();
                        return;
                    }
                    else
                    {
                        Response.Cookies["tmplate"]["TemplateNum"] = n.ToString();
                    }
                    Msg.Text = "正在启用模板，请稍等。。。";
                    //刷提示框
                    {
                        System.Web.UI.ClientScriptManager cs = this.Page.ClientScript;
                        // The startup script defines strCMD as a postback of the very button that
                        // was clicked, carrying the same command and argument. It then calls
                        // strCMD after 5000 ms, so the failed operation runs again without the
                        // user doing anything.
                        string cbReference = cs.GetPostBackEventReference((Control)e.CommandSource, "");
                        cbReference = string.Format("function strCMD(){{" + cbReference + ";}};");
                        ScriptManager.RegisterStartupScript((Control)e.CommandSource, typeof(Control), "reload", cbReference + "setTimeout('strCMD()',5000);", true);//同样可以刷新功能
                    }


                }
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                break;
            case "UpdateTemplate":
                if (!ManagerLogin.ValidateRole("D_Template.aspx_b"))
                { Msg.CssClass = "errorMsg"; Msg.Text = "您无此权限"; Msg.Visible = true; MsgUpdatePanel.Update(); return; }
                try
                {
                    // Updating re-runs the whole enable sequence on the chosen template. Only the
                    // messages differ from the enable case.
                    TemplateEnabled(commandArgument);
                    Msg.Text = "模板更新成功！";
                    
                     Response.Cookies["tmplate"]["TemplateNum"] = "0";

                }
                catch
                {
                    int n = Convert.ToInt32(Request.Cookies["tmplate"]["TemplateNum"].ToString().Trim());
                    n++;
                    if (n > 5)
                    {
                        Msg.CssClass = "errorMsg";
                        Msg.Text = "失败！网站目录无写入修改权限。";
                        Response.Cookies["tmplate"]["TemplateNum"] = "0";
                        Msg.Visible = true;
                        MsgUpdatePanel.Update();
                        return;
                    }
                    else
                    {
                        Response.Cookies["tmplate"]["TemplateNum"] = n.ToString();
                    }
                    Msg.Text = "正在更新模板，请稍等。。。";

                    //刷提示框
                    {
                        System.Web.UI.ClientScriptManager cs = this.Page.ClientScript;
                        string cbReference = cs.GetPostBackEventReference((Control)e.CommandSource, "");
                        cbReference = string.Format("function strCMD(){{" + cbReference + ";}};");
                        ScriptManager.RegisterStartupScript((Control)e.CommandSource, typeof(Control), "reload", cbReference + "setTimeout('strCMD()',5000);", true);//同样可以刷新功能
                    }

                }
                Msg.Visible = true;
                MsgUpdatePanel.Update();
                break;
            case "DeleteTemplate":
                if (!ManagerLogin.ValidateRole("D_Template.aspx_c"))
                { Msg.CssClass = "errorMsg"; Msg.Text = "您无此权限"; Msg.Visible = true; MsgUpdatePanel.Update(); return; }
                // Deletion has no automatic retry and does not touch the retry cookie.
                try
                { DeleteTemplate(commandArgument); Msg.Text = "模板删除成功！"; }
                catch { Msg.CssClass = "errorMsg"; Msg.Text = "模板删除失败，请重试一次！"; }
                MsgUpdatePanel.Update();
                Msg.Visible = true;
                break;
            default:
                // Other commands, such as paging, only refresh the message panel.
                MsgUpdatePanel.Update();
                break;

        }
    }

    protected void TemplateEnabled(string commandArgument)
    {
        //a)编辑Master文件：
        //a1)将App_Data下对应的模板中的html文件复制到站点根目录下的Master文件夹，并更名为Master文件，
        //并修改Master中对置文件目录相对路径

        string _tMapPath = Server.MapPath(string.Format("~/App_Data/Template/{0}/", commandArgument));
        // Every subfolder of ~/Master is deleted unless its full path contains "Default"
        // (case-sensitive). The new template's copy therefore does not mix with folders left by
        // the previous template.
        string _mMapPath = Server.MapPath("~/Master/");
       
        if (true)
        {
            DirectoryInfo delDir = new DirectoryInfo(_mMapPath);

            // 获取目录下的子目录  
            DirectoryInfo[] dirs = delDir.GetDirectories();
            foreach (DirectoryInfo Master in dirs)
            {
                string _folder = Master.FullName;
                if (!_folder.Contains("Default"))
                { FSO.Del(_folder); }
            }
        }

        // The copy has to follow the deletion, otherwise the deletion would remove the folders
        // just copied in.
        FSO.Copy(_tMapPath, _mMapPath);

        DirectoryInfo languageDirectoryInfo = new DirectoryInfo(_mMapPath);
        DirectoryInfo[] languageList = languageDirectoryInfo.GetDirectories();
        // Every remaining subfolder is processed, including the kept Default ones, so any .htm
        // file left in them is converted as well.
        foreach (DirectoryInfo Master in languageList)
        {
            DirectoryInfo templateDirectoryInfo = Master;
            // Only .htm files directly inside each subfolder are converted; files in deeper
            // folders keep their names.
            FileInfo[] _templateHtmList = templateDirectoryInfo.GetFiles("*.htm", SearchOption.TopDirectoryOnly);
            foreach (FileInfo fileInfo in _templateHtmList)
            {
                string _FilePath = fileInfo.FullName;//获取或设置文件的完全路径
                string _tHtml = FSO.ReadFile(_FilePath);

                // The subfolder is passed along so that ParseTemplate can prefix relative paths
                // with its name. The .htm file is then overwritten in place and renamed with a
                // .master extension.
                string _mHtml = ParseTemplate(_tHtml, Master);
                //执行文件输出
                FSO.WriteFile(_FilePath, _mHtml);
                //修改文件扩展名

                fileInfo.MoveTo(_FilePath.Replace(fileInfo.Extension, ".master"));
            }
        }

        //写入文本文件
        FSO.WriteFile(Server.MapPath("~/App_Data/DefaultTemplate.txt"), commandArgument);

        _defaultTemplate = commandArgument;
        // Rebinding after the field update makes the grid show the newly active template.
        Bind();

        //清除缓存
        IDictionaryEnumerator CacheEnum = Cache.GetEnumerator();
        // Every entry in the application cache is removed, not only entries related to templates.
        while (CacheEnum.MoveNext())
        {
            Cache.Remove(CacheEnum.Key.ToString());
        }
        //设置HTML更新时间		
        string _HTMLUpdatePath = HttpContext.Current.Server.MapPath("~/App_Data/HTMLUpdateTime.txt");
        // The timestamp uses server local time in the default culture format.
        FSO.WriteFile(_HTMLUpdatePath, DateTime.Now.ToString());

    }

    /// <summary>
    /// 模板解析
    /// </summary>
    /// <param name="inputTemplateStr"></param>
    /// <returns></returns>
    protected string ParseTemplate(string inputTemplateStr, DirectoryInfo languageDirectoryInfo)
    {
        //预处理模板信息，以利于解析
        StringBuilder strBuilder = new StringBuilder(inputTemplateStr);
        //将PelsaVio的系统标签格式转化为ASP.NET标签格式
        strBuilder.Replace("<%contentplaceholder", "<asp:contentplaceholder");
        // The contentplaceholder replacement must come first, or it would become a pelsaVio tag.
        // Example: "<%Menu%>" becomes <pelsaVio:Menu runat="server" />, and "<%contentplaceholder
        // id=x%>" becomes <asp:contentplaceholder id=x runat="server" />.
        strBuilder.Replace("<%", "<pelsaVio:");
        strBuilder.Replace("%>", " runat=\"server\" />");

        string _htmlStr = strBuilder.ToString();

        //去除乱码
        _htmlStr = Regex.Replace(_htmlStr, @"<title[\S\s]*?>[\S\s]*?</title>", "");
        // Title elements are removed first, then paired meta elements, then any standalone meta
        // tags that remain.
        _htmlStr = Regex.Replace(_htmlStr, @"<meta[\S\s]*?>[\S\s]*?</meta>", "");
        _htmlStr = Regex.Replace(_htmlStr, @"<meta[\S\s]*?>", "");


        // If the head or body tag is not found, its content stays empty and the shell receives an
        // empty string for that marker.
        string HeadContent = "";
        string BodyContent = "";

        //解析Html,获取Head、body当中的值
        Regex ExpRegex = new Regex(@"<head[\S\s]*?>([\S\s]*?)</head>");
        // The lazy pattern stops at the first closing tag. The regex is case-sensitive, so an
        // uppercase HEAD or BODY tag is not matched.
        Match ExpMatch = ExpRegex.Match(_htmlStr);
        if (ExpMatch.Success)
        {
            // Only leading and trailing CR/LF characters are trimmed; spaces and tabs are kept.
            HeadContent = ExpMatch.Groups[1].Value.Trim(new char[2] { '\n', '\r' }); ;
        }

        Regex BodyRegex = new Regex(@"<body[\S\s]*?>([\S\s]*?)</body>");
        Match BodyMatch = BodyRegex.Match(_htmlStr);
        if (BodyMatch.Success)
            BodyContent = BodyMatch.Groups[1].Value.Trim(new char[2] { '\n', '\r' }); ;

        #region  设置文件根目录

        DirectoryInfo[] languagesList = languageDirectoryInfo.GetDirectories();
        // Example: with subfolder "en" containing "css", the text "css/a.css" becomes
        // "master/en/css/a.css". In the head, the regex on the next lines then turns any such path
        // ending in .css back into "css/a.css", so stylesheet references in the head keep their
        // relative form.
        for (int k = 0; k < languagesList.Length; k++)
        {
            string _languageFileName = languagesList[k].Name.ToString();
            string _name = languageDirectoryInfo.Name.ToString();
            HeadContent = HeadContent.Replace(_languageFileName + "/", String.Format("master/{0}/{1}/", _name, _languageFileName));
            BodyContent = BodyContent.Replace(_languageFileName + "/", String.Format("master/{0}/{1}/", _name, _languageFileName));

            string replaceStr = String.Format("master/{0}/(?<filePath>{1}/[\\S\\s]*?.css)", _name, _languageFileName);
            HeadContent = Regex.Replace(HeadContent,replaceStr,"${filePath}");
        }
        #endregion
        // Template.master is the shell page: the $HeadContent$ and $BodyContent$ markers are
        // replaced with the extracted sections.
        String TemplateStr = FSO.ReadFile(Server.MapPath("~/App_Data/Template.master"));
        TemplateStr = TemplateStr.Replace("$HeadContent$", HeadContent);
        TemplateStr = TemplateStr.Replace("$BodyContent$", BodyContent);
        return TemplateStr;
    }
    //删除模板
    protected void DeleteTemplate(string commandArgument)
    {
        // Only the stored copy under App_Data is deleted. Files already copied into ~/Master and
        // the name in DefaultTemplate.txt are left unchanged, even when the deleted template is
        // the active one.
        string _path = Server.MapPath(string.Format("~/App_Data/Template/{0}/", commandArgument));
        FSO.Del(_path);
        Bind();
    }
}
