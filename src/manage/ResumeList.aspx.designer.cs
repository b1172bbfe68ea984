public partial class manage_ResumeList {
    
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
    /// ResumeTitleKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ResumeTitleKey;
    
    /// <summary>
    /// ResumeList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView ResumeList;
    
    /// <summary>
    /// ResumeListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ResumeListUpdatePanel;
    
    /// <summary>
    /// EditMenuName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label EditMenuName;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// ShowResumeId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShowResumeId;
    
    /// <summary>
    /// JobTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label JobTitle;
    
    /// <summary>
    /// FullName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label FullName;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddTime;
    
    /// <summary>
    /// ResumeContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor ResumeContent;
    
    /// <summary>
    /// Remark 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Remark;
    
    /// <summary>
    /// ResumeEditPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel ResumeEditPanel;
    
    /// <summary>
    /// ResumeSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ResumeSaveUpdatePanel;
}
