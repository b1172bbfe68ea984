public partial class manage_PageChild {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// PageList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView PageList;
    
    /// <summary>
    /// PageListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel PageListUpdatePanel;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// ParentIdList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ParentIdList;
    
    /// <summary>
    /// PageTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PageTitle;
    
    /// <summary>
    /// FileName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox FileName;
    
    /// <summary>
    /// OrderId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox OrderId;
    
    /// <summary>
    /// PageContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor PageContent;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// MenuSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MenuSaveUpdatePanel;
}
