public partial class Cart {
    
    /// <summary>
    /// CartTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal CartTitle;
    
    /// <summary>
    /// GoodsList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView GoodsList;
    
    /// <summary>
    /// Gross 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Gross;
    
    /// <summary>
    /// ExitButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button ExitButton;
    
    /// <summary>
    /// ClearButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button ClearButton;
    
    /// <summary>
    /// NextButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button NextButton;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
