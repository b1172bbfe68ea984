public partial class manage_Vote {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// VoteList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView VoteList;
    
    /// <summary>
    /// VoteListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel VoteListUpdatePanel;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// VoteTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox VoteTitle;
    
    /// <summary>
    /// TypeList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList TypeList;
    
    /// <summary>
    /// LockedList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList LockedList;
    
    /// <summary>
    /// LabelStr 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox LabelStr;
    
    /// <summary>
    /// ValueStr 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ValueStr;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// VoteSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel VoteSaveUpdatePanel;
}
