public partial class manage_MenuConfig {
    
    /// <summary>
    /// ArticlePageSize 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ArticlePageSize;
    
    /// <summary>
    /// ArticleDateTimeFormat 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ArticleDateTimeFormat;
    
    /// <summary>
    /// PicRowNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicRowNum;
    
    /// <summary>
    /// PicColumnsNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicColumnsNum;
    
    /// <summary>
    /// PicListWidth 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicListWidth;
    
    /// <summary>
    /// PicListHeight 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicListHeight;
    
    /// <summary>
    /// PicListTitleLength 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicListTitleLength;
    
    /// <summary>
    /// PicListShortContentLength 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicListShortContentLength;
    
    /// <summary>
    /// PicDetailWidth 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicDetailWidth;
    
    /// <summary>
    /// PicDetailHeight 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PicDetailHeight;
    
    /// <summary>
    /// ProductRowNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductRowNum;
    
    /// <summary>
    /// ProductColumnsNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductColumnsNum;
    
    /// <summary>
    /// ProductListWidth 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductListWidth;
    
    /// <summary>
    /// ProductListHeight 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductListHeight;
    
    /// <summary>
    /// ProductListTitleLength 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductListTitleLength;
    
    /// <summary>
    /// ProductListShortContentLength 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductListShortContentLength;
    
    /// <summary>
    /// ProductDetailWidth 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductDetailWidth;
    
    /// <summary>
    /// ProductDetailHeight 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductDetailHeight;
    
    /// <summary>
    /// MoneyUnit 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox MoneyUnit;
    
    /// <summary>
    /// MessageRowNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox MessageRowNum;
    
    /// <summary>
    /// JobRowNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox JobRowNum;
    
    /// <summary>
    /// JobDateTimeFormat 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox JobDateTimeFormat;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
}
