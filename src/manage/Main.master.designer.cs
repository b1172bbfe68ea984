public partial class manage_Main {
    
    /// <summary>
    /// LoadingPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoadingPanel;
    
    /// <summary>
    /// MasterUpdateProgress 控件。
    /// </summary>
    protected global::System.Web.UI.UpdateProgress MasterUpdateProgress;
    
    /// <summary>
    /// MasterScriptManager 控件。
    /// </summary>
    protected global::System.Web.UI.ScriptManager MasterScriptManager;
    
    /// <summary>
    /// LoadingPanelACE 控件。
    /// </summary>
    protected global::AjaxControlToolkit.AlwaysVisibleControlExtender LoadingPanelACE;
    
    /// <summary>
    /// MasterUpdateProgressACE 控件。
    /// </summary>
    protected global::AjaxControlToolkit.AlwaysVisibleControlExtender MasterUpdateProgressACE;
    
    /// <summary>
    /// LogoImg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Image LogoImg;
    
    /// <summary>
    /// UserNameMessage 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label UserNameMessage;
    
    /// <summary>
    /// LoginOut 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton LoginOut;
    
    /// <summary>
    /// ChangePassWord 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink ChangePassWord;
    
    /// <summary>
    /// ClearCacheButton 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton ClearCacheButton;
    
    /// <summary>
    /// ClearCacheUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ClearCacheUpdatePanel;
    
    /// <summary>
    /// SiteLanguageStr 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SiteLanguageStr;
    
    /// <summary>
    /// SiteLanguageList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList SiteLanguageList;
    
    /// <summary>
    /// HyperLink1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
    
    /// <summary>
    /// SrLink 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink SrLink;
    
    /// <summary>
    /// ManagerRoleId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField ManagerRoleId;
    
    /// <summary>
    /// IsAdmin 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField IsAdmin;
    
    /// <summary>
    /// TopMenuControl 控件。
    /// </summary>
    protected global::PelsaVio.Control.ManageMenu TopMenuControl;
    
    /// <summary>
    /// TopMenuUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel TopMenuUpdatePanel;
    
    /// <summary>
    /// LeftMenuControl 控件。
    /// </summary>
    protected global::PelsaVio.Control.ManageMenu LeftMenuControl;
    
    /// <summary>
    /// MainMenuControl 控件。
    /// </summary>
    protected global::PelsaVio.Control.ManageMenu MainMenuControl;
    
    /// <summary>
    /// MidContent 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.ContentPlaceHolder MidContent;
    
    /// <summary>
    /// CopyRight 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label CopyRight;
    
    /// <summary>
    /// form1 控件。
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
