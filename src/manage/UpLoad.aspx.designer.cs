public partial class Manage_UpLoad {
    
    /// <summary>
    /// PicUpLoad 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.FileUpload PicUpLoad;
    
    /// <summary>
    /// PicCustomValidator 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CustomValidator PicCustomValidator;
    
    /// <summary>
    /// UploadBt 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button UploadBt;
    
    /// <summary>
    /// UpLoadMsg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label UpLoadMsg;
}
