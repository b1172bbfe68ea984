public partial class Product {
    
    /// <summary>
    /// PageSideMenu 控件。
    /// </summary>
    protected global::PelsaVio.Control.SideMenu PageSideMenu;
    
    /// <summary>
    /// SiteMapPath 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SiteMapPath;
    
    /// <summary>
    /// PageMainContentTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal PageMainContentTitle;
    
    /// <summary>
    /// PleaseLogin 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PleaseLogin;
    
    /// <summary>
    /// NoLoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
    
    /// <summary>
    /// ProductList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DataList ProductList;
    
    /// <summary>
    /// ProductListPager 控件。
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager ProductListPager;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
