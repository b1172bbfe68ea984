public partial class manage_PaymentConfig {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// PaymentList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView PaymentList;
    
    /// <summary>
    /// PaymentListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel PaymentListUpdatePanel;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// PaymentName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PaymentName;
    
    /// <summary>
    /// PaymentContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor PaymentContent;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// PaymentSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel PaymentSaveUpdatePanel;
}
