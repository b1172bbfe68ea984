public partial class ProductDetail {
    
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
    /// ProductTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ProductTitle;
    
    /// <summary>
    /// BigImage 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Image BigImage;
    
    /// <summary>
    /// ClassName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ClassName;
    
    /// <summary>
    /// ProductNumber 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ProductNumber;
    
    /// <summary>
    /// Price 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Price;
    
    /// <summary>
    /// AttributeLiteral 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal AttributeLiteral;
    
    /// <summary>
    /// ProductShortContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ProductShortContent;
    
    /// <summary>
    /// CartButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button CartButton;
    
    /// <summary>
    /// ProductContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal ProductContent;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
