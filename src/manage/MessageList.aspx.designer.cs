public partial class manage_MessageList {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// MenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label MenuName;
    
    /// <summary>
    /// IsSearch 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField IsSearch;
    
    /// <summary>
    /// IsAnswerList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList IsAnswerList;
    
    /// <summary>
    /// MessageTitleKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox MessageTitleKey;
    
    /// <summary>
    /// MessageList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MessageList;
    
    /// <summary>
    /// MessageListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MessageListUpdatePanel;
    
    /// <summary>
    /// EditMenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label EditMenuName;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// FieldNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField FieldNum;
    
    /// <summary>
    /// ShowMessageId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShowMessageId;
    
    /// <summary>
    /// IsAuditingLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label IsAuditingLabel;
    
    /// <summary>
    /// IsAnswerLabel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label IsAnswerLabel;
    
    /// <summary>
    /// AuditingLinkButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton AuditingLinkButton;
    
    /// <summary>
    /// NoAuditingLinkButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton NoAuditingLinkButton;
    
    /// <summary>
    /// MemberHyperLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink MemberHyperLink;
    
    /// <summary>
    /// MessageTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label MessageTitle;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddTime;
    
    /// <summary>
    /// AddIp 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddIp;
    
    /// <summary>
    /// FieldName0 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label FieldName0;
    
    /// <summary>
    /// Field0 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Field0;
    
    /// <summary>
    /// MessageContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor MessageContent;
    
    /// <summary>
    /// Answer 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor Answer;
    
    /// <summary>
    /// Edit 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Edit;
    
    /// <summary>
    /// MessageEditPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel MessageEditPanel;
    
    /// <summary>
    /// MessageSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MessageSaveUpdatePanel;
}
