public partial class manage_Job {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// MenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label MenuName;
    
    /// <summary>
    /// JobContentTemplate 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor JobContentTemplate;
    
    /// <summary>
    /// ResumeContentTemplate 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor ResumeContentTemplate;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
}
