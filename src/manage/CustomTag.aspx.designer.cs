public partial class manage_CustomTag {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// IsSearch 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField IsSearch;
    
    /// <summary>
    /// CustomTagNameKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox CustomTagNameKey;
    
    /// <summary>
    /// CustomTagList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView CustomTagList;
    
    /// <summary>
    /// CustomTagListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel CustomTagListUpdatePanel;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// CustomTagName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox CustomTagName;
    
    /// <summary>
    /// CustomTagContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor CustomTagContent;
    
    /// <summary>
    /// CustomTagRemark 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox CustomTagRemark;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// CustomTagSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel CustomTagSaveUpdatePanel;
}
