public partial class manage_ArticleClass {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// ArticleClassList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView ArticleClassList;
    
    /// <summary>
    /// ArticleClassListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ArticleClassListUpdatePanel;
    
    /// <summary>
    /// ClassList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ClassList;
    
    /// <summary>
    /// ClassName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ClassName;
    
    /// <summary>
    /// FileName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox FileName;
    
    /// <summary>
    /// OrderId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox OrderId;
    
    /// <summary>
    /// AddArticleClassUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel AddArticleClassUpdatePanel;
}
