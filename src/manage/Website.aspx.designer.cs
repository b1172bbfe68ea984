public partial class manage_Website {
    
    /// <summary>
    /// WebsiteName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox WebsiteName;
    
    /// <summary>
    /// WebsiteTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox WebsiteTitle;
    
    /// <summary>
    /// KeyWords 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox KeyWords;
    
    /// <summary>
    /// Description 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Description;
    
    /// <summary>
    /// CopyRight 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox CopyRight;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
}
