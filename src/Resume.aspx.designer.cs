public partial class Resume {
    
    /// <summary>
    /// SideMenuTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label SideMenuTitle;
    
    /// <summary>
    /// SiteMapPath 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SiteMapPath;
    
    /// <summary>
    /// PleaseLogin 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label PleaseLogin;
    
    /// <summary>
    /// NoLoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
    
    /// <summary>
    /// JobTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal JobTitle;
    
    /// <summary>
    /// ResumeClew 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ResumeClew;
    
    /// <summary>
    /// FullName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox FullName;
    
    /// <summary>
    /// ResumeContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor ResumeContent;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
    
    /// <summary>
    /// ResumeSendPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel ResumeSendPanel;
}
