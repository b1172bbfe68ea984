/*
 * Uploads an image for the manager pages. Page_Load signs out anyone who fails the manager check.
 * The custom validator accepts only files with a listed image extension. UploadBt_Click builds a
 * path under the upload root from either the thisPath query value or the current menu id plus the
 * type value, saves the file under a random name, and calls the client function UpLoadOk with the
 * type and path.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelsaVio.Web;

public partial class Manage_UpLoad : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ManagerLogin.Validate())
        {
            ManagerLogin.Out();
        }
    }
    protected void PicCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (PicUpLoad.HasFile)
        {
            string extension = FSO.GetExtension(PicUpLoad.FileName);
            string permitExtension = ".jpg|.gif|.png|.bmp";
            args.IsValid = FSO.ExtensionValid(extension, permitExtension);
            // The message is set even when the file passes, but it is only shown when IsValid is
            // false.
            PicCustomValidator.ErrorMessage = "图片格式错误，应为：" + permitExtension;
        }
        else
        {
            PicCustomValidator.ErrorMessage = "路径选择错误！";
            args.IsValid = false;
        }
    }
    protected void UploadBt_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string UploadFile = null;
            string picType = Request.QueryString["type"];
            string thisPath = Request.QueryString["thisPath"];
            if (thisPath != null && thisPath!="")
            {
                UploadFile = string.Format("{0}{1}/{2}", FSO.GetUploadPath(), thisPath, FSO.RandomFileName(PicUpLoad.FileName));
            }
            else
            {
              string menuId = ManageSiteInfo.GetMenuId();
              if (menuId == null || Request.QueryString["type"]==null)
                {
                    ManagerLogin.Out();
                    return;
                }
                string ThisPath=menuId;
                // Placeholders run {1}/{3}/{2}, so the type comes before the file name: menu id 7
                // with type pic gives upload root + "7/pic/" + random name.
                UploadFile = string.Format("{0}{1}/{3}/{2}", FSO.GetUploadPath(), ThisPath, FSO.RandomFileName(PicUpLoad.FileName),picType);
            }
            string SavePath = Server.MapPath(UploadFile);
            // The fully resolved path catches ".." segments from the query string that would land
            // outside the upload root; such a request signs the user out instead of saving.
            if (!IsInUploadFolder(SavePath))
            {
                ManagerLogin.Out();
                return;
            }
            FSO.PathExists(SavePath);
            PicUpLoad.SaveAs(SavePath);
            UpLoadMsg.Visible = true;
            PicUpLoad.Visible = false;
            UploadBt.Visible = false;
            string JScriptString = "";
            System.Web.UI.ClientScriptManager cs = Page.ClientScript;
            // Both values are encoded for a JavaScript string literal, so quotes in the query
            // value cannot break out of the UpLoadOk call.
            JScriptString = string.Format("UpLoadOk('{0}','{1}')", HttpUtility.JavaScriptStringEncode(picType), HttpUtility.JavaScriptStringEncode(UploadFile));
            cs.RegisterStartupScript(GetType(), "topOk", JScriptString, true);
        }
    }

    private bool IsInUploadFolder(string savePath)
    {
        string root = Path.GetFullPath(Server.MapPath(FSO.GetUploadPath()));
        // The trailing separator stops a sibling folder such as "upload2" from matching the root
        // "upload" by prefix alone.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(savePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
}
