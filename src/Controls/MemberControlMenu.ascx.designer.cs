public partial class Controls_MemberControlMenu {
    
    /// <summary>
    /// EditLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink EditLink;
    
    /// <summary>
    /// OrderLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink OrderLink;
    
    /// <summary>
    /// MessageLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink MessageLink;
}
