public partial class manage_Login {
    
    /// <summary>
    /// ShowErr 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShowErr;
    
    /// <summary>
    /// UserName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox UserName;
    
    /// <summary>
    /// Password 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Password;
    
    /// <summary>
    /// Code 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Code;
    
    /// <summary>
    /// Aeseeecch 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal Aeseeecch;
}
