public partial class Pic {
    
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
    /// PicList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DataList PicList;
    
    /// <summary>
    /// PicListPager 控件。
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager PicListPager;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
