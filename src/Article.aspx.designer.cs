public partial class Article {
    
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
    /// ArticleList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater ArticleList;
    
    /// <summary>
    /// ArticleListPager 控件。
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager ArticleListPager;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
