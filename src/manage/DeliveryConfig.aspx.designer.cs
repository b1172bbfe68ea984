public partial class manage_DeliveryConfig {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// DeliveryList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView DeliveryList;
    
    /// <summary>
    /// DeliveryListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel DeliveryListUpdatePanel;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// DeliveryName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox DeliveryName;
    
    /// <summary>
    /// DeliveryMoney 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox DeliveryMoney;
    
    /// <summary>
    /// DeliveryContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor DeliveryContent;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// DeliverySaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel DeliverySaveUpdatePanel;
}
