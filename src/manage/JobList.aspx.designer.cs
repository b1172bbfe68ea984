public partial class manage_JobList {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// SearchMenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SearchMenuName;
    
    /// <summary>
    /// IsSearch 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField IsSearch;
    
    /// <summary>
    /// SearchKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox SearchKey;
    
    /// <summary>
    /// JobList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView JobList;
    
    /// <summary>
    /// JobListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel JobListUpdatePanel;
    
    /// <summary>
    /// MenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label MenuName;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// JobTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox JobTitle;
    
    /// <summary>
    /// JobContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor JobContent;
    
    /// <summary>
    /// StartTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox StartTime;
    
    /// <summary>
    /// EndTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox EndTime;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// JobSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel JobSaveUpdatePanel;
}
