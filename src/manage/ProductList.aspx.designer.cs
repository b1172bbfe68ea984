public partial class manage_ProductList {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// SearchMenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SearchMenuName;
    
    /// <summary>
    /// SearchClassList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList SearchClassList;
    
    /// <summary>
    /// SearchKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox SearchKey;
    
    /// <summary>
    /// IsSearch 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField IsSearch;
    
    /// <summary>
    /// ProductList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView ProductList;
    
    /// <summary>
    /// ProductListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ProductListUpdatePanel;
    
    /// <summary>
    /// MenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label MenuName;
    
    /// <summary>
    /// SaveType 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SaveType;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// ProductClassList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ProductClassList;
    
    /// <summary>
    /// ProductName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductName;
    
    /// <summary>
    /// ProductNumber 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductNumber;
    
    /// <summary>
    /// Price 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Price;
    
    /// <summary>
    /// PicSmallEditSpan 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PicSmallEditSpan;
    
    /// <summary>
    /// PicSmallHyperLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink PicSmallHyperLink;
    
    /// <summary>
    /// PicSmall 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField PicSmall;
    
    /// <summary>
    /// PicSmallCustomValidator 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CustomValidator PicSmallCustomValidator;
    
    /// <summary>
    /// PicBigEditSpan 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PicBigEditSpan;
    
    /// <summary>
    /// PicBigHyperLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink PicBigHyperLink;
    
    /// <summary>
    /// PicBig 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField PicBig;
    
    /// <summary>
    /// PicBigCustomValidator 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CustomValidator PicBigCustomValidator;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox AddTime;
    
    /// <summary>
    /// ProductShortContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ProductShortContent;
    
    /// <summary>
    /// ProductContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor ProductContent;
    
    /// <summary>
    /// AttributeNum 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField AttributeNum;
    
    /// <summary>
    /// AttributeName0 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AttributeName0;
    
    /// <summary>
    /// Attribute0 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Attribute0;
    
    /// <summary>
    /// AttributeValidator 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CustomValidator AttributeValidator;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// ProductSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ProductSaveUpdatePanel;
}
