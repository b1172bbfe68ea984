public partial class Controls_PicModule {
    
    /// <summary>
    /// PicList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DataList PicList;
}
