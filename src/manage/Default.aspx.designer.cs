public partial class manage_Default {
    
    /// <summary>
    /// ManagerName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ManagerName;
    
    /// <summary>
    /// PenName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PenName;
    
    /// <summary>
    /// LoginCount 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LoginCount;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddTime;
    
    /// <summary>
    /// UpTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label UpTime;
    
    /// <summary>
    /// LastLoginTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LastLoginTime;
    
    /// <summary>
    /// LoginTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LoginTime;
    
    /// <summary>
    /// LastLoginIP 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LastLoginIP;
    
    /// <summary>
    /// LoginIP 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LoginIP;
    
    /// <summary>
    /// DomainNameLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label DomainNameLabel;
    
    /// <summary>
    /// SNBox 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox SNBox;
    
    /// <summary>
    /// IsOkLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label IsOkLabel;
}
