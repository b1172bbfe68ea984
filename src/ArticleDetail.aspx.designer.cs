public partial class ArticleDetail {
    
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
    /// ArticleTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ArticleTitle;
    
    /// <summary>
    /// Author 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Author;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddTime;
    
    /// <summary>
    /// ArticleContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal ArticleContent;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
