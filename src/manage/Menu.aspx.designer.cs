public partial class manage_Menu {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// MenuList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MenuList;
    
    /// <summary>
    /// MenuListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MenuListUpdatePanel;
    
    /// <summary>
    /// MenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox MenuName;
    
    /// <summary>
    /// FileName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox FileName;
    
    /// <summary>
    /// AttributerList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList AttributerList;
    
    /// <summary>
    /// Href 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Href;
    
    /// <summary>
    /// MenuHrefLanguage 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label MenuHrefLanguage;
    
    /// <summary>
    /// LocationList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList LocationList;
    
    /// <summary>
    /// Encrypt 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList Encrypt;
    
    /// <summary>
    /// Show 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList Show;
    
    /// <summary>
    /// TargetList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList TargetList;
    
    /// <summary>
    /// OrderId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox OrderId;
    
    /// <summary>
    /// Add 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Add;
}
