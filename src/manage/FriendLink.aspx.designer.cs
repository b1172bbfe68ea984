public partial class manage_FriendLink {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// FriendLinkList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView FriendLinkList;
    
    /// <summary>
    /// FriendLinkListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel FriendLinkListUpdatePanel;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// FriendLinkTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox FriendLinkTitle;
    
    /// <summary>
    /// TypeList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList TypeList;
    
    /// <summary>
    /// Url 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Url;
    
    /// <summary>
    /// friendLinkDescribe 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox friendLinkDescribe;
    
    /// <summary>
    /// PicLogo 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField PicLogo;
    
    /// <summary>
    /// PicLogoHyperLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink PicLogoHyperLink;
    
    /// <summary>
    /// PicLogoEditSpan 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PicLogoEditSpan;
    
    /// <summary>
    /// PicLogoCustomValidator 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CustomValidator PicLogoCustomValidator;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// FriendLinkSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel FriendLinkSaveUpdatePanel;
}
