public partial class manage_Manager {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// ManagerList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView ManagerList;
    
    /// <summary>
    /// ManagerListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ManagerListUpdatePanel;
    
    /// <summary>
    /// ManagerName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ManagerName;
    
    /// <summary>
    /// Password 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Password;
    
    /// <summary>
    /// PenName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PenName;
    
    /// <summary>
    /// LoginUrl 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox LoginUrl;
    
    /// <summary>
    /// ManagerRoleCheckBoxList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBoxList ManagerRoleCheckBoxList;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
}
