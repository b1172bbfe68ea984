public partial class manage_Page {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label MenuName;
    
    /// <summary>
    /// PageContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor PageContent;
    
    /// <summary>
    /// UpDate 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button UpDate;
}
