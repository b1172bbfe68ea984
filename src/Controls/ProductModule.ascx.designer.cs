public partial class Controls_ProductModule {
    
    /// <summary>
    /// ProductList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DataList ProductList;
}
