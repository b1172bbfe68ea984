public partial class manage_OrderList {
    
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
    /// OrderNumKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox OrderNumKey;
    
    /// <summary>
    /// PurchaserStateList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList PurchaserStateList;
    
    /// <summary>
    /// BargainorStateList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList BargainorStateList;
    
    /// <summary>
    /// OrderList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView OrderList;
    
    /// <summary>
    /// OrderListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel OrderListUpdatePanel;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// OrderId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label OrderId;
    
    /// <summary>
    /// ShowOrderNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShowOrderNum;
    
    /// <summary>
    /// State 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label State;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddTime;
    
    /// <summary>
    /// AddIP 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddIP;
    
    /// <summary>
    /// TotalPrices 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label TotalPrices;
    
    /// <summary>
    /// ConsigneeName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ConsigneeName;
    
    /// <summary>
    /// ConsigneeEmail 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ConsigneeEmail;
    
    /// <summary>
    /// ConsigneeTel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ConsigneeTel;
    
    /// <summary>
    /// ConsigneeAddress 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ConsigneeAddress;
    
    /// <summary>
    /// ConsigneePost 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ConsigneePost;
    
    /// <summary>
    /// ConsigneeRemark 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ConsigneeRemark;
    
    /// <summary>
    /// DeliveryName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label DeliveryName;
    
    /// <summary>
    /// DeliveryMoney 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label DeliveryMoney;
    
    /// <summary>
    /// DeliveryContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label DeliveryContent;
    
    /// <summary>
    /// PaymentName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PaymentName;
    
    /// <summary>
    /// PaymentContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PaymentContent;
    
    /// <summary>
    /// GoodsList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView GoodsList;
    
    /// <summary>
    /// OrderNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label OrderNum;
    
    /// <summary>
    /// ConfirmPaymentBt 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button ConfirmPaymentBt;
    
    /// <summary>
    /// ConfirmShipmentBt 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button ConfirmShipmentBt;
    
    /// <summary>
    /// CancelOrderBt 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button CancelOrderBt;
    
    /// <summary>
    /// OrderDisposalPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel OrderDisposalPanel;
    
    /// <summary>
    /// OrderSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel OrderSaveUpdatePanel;
}
