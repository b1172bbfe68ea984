public partial class Cart {
    
    /// <summary>
    /// CartTtitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal CartTtitle;
    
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
    /// CharButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button CharButton;
    
    /// <summary>
    /// NextButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button NextButton;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
