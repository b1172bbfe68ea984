public partial class manage_Notice {
    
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
    /// NoticeTitleKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox NoticeTitleKey;
    
    /// <summary>
    /// NoticeList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView NoticeList;
    
    /// <summary>
    /// NoticeListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel NoticeListUpdatePanel;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// NoticeTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox NoticeTitle;
    
    /// <summary>
    /// NoticeContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor NoticeContent;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox AddTime;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// NoticeSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel NoticeSaveUpdatePanel;
}
