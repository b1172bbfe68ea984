public partial class Order {
    
    /// <summary>
    /// PleaseLogin 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PleaseLogin;
    
    /// <summary>
    /// NoLoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
    
    /// <summary>
    /// GoodsList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView GoodsList;
    
    /// <summary>
    /// DeliveryRepeater 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater DeliveryRepeater;
    
    /// <summary>
    /// DeliverySubmitButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button DeliverySubmitButton;
    
    /// <summary>
    /// DeliverySubmitHiddenField 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField DeliverySubmitHiddenField;
    
    /// <summary>
    /// OldDeliveryMoney 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField OldDeliveryMoney;
    
    /// <summary>
    /// PaymentRepeater 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater PaymentRepeater;
    
    /// <summary>
    /// DeliveryMoney 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label DeliveryMoney;
    
    /// <summary>
    /// Gross 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Gross;
    
    /// <summary>
    /// ConsigneeName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ConsigneeName;
    
    /// <summary>
    /// ConsigneeEmail 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ConsigneeEmail;
    
    /// <summary>
    /// ConsigneeTel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ConsigneeTel;
    
    /// <summary>
    /// ConsigneeAddress 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ConsigneeAddress;
    
    /// <summary>
    /// ConsigneePost 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ConsigneePost;
    
    /// <summary>
    /// ConsigneeRemark 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ConsigneeRemark;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
    
    /// <summary>
    /// OrderSendPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel OrderSendPanel;
}
