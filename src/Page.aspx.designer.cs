public partial class Page {
    
    /// <summary>
    /// PageSideMenu 控件。
    /// </summary>
    protected global::PelsaVio.Control.SideMenu PageSideMenu;
    
    /// <summary>
    /// SiteMapPath 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SiteMapPath;
    
    /// <summary>
    /// PleaseLogin 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PleaseLogin;
    
    /// <summary>
    /// NoLoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
    
    /// <summary>
    /// PageMainContentTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;
    
    /// <summary>
    /// PageMainContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal PageMainContent;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
