public partial class manage_ChangeMyInformation {
    
    /// <summary>
    /// ManagerName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ManagerName;
    
    /// <summary>
    /// PenName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PenName;
    
    /// <summary>
    /// OldPassword 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox OldPassword;
    
    /// <summary>
    /// Password 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Password;
    
    /// <summary>
    /// AffirmPassword 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox AffirmPassword;
    
    /// <summary>
    /// Change 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Change;
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
}
