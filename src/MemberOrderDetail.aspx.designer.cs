public partial class MemberOrderDetail {
    
    /// <summary>
    /// NoLoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
    
    /// <summary>
    /// SiteMapPath 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SiteMapPath;
    
    /// <summary>
    /// Message 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Message;
    
    /// <summary>
    /// OrderId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField OrderId;
    
    /// <summary>
    /// OrderNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label OrderNum;
    
    /// <summary>
    /// State 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label State;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddTime;
    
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
    /// ControlButton0 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button ControlButton0;
    
    /// <summary>
    /// ControlButton1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button ControlButton1;
    
    /// <summary>
    /// ControlButton2 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button ControlButton2;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
