public partial class manage_ManagerRole {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// ManagerRoleList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView ManagerRoleList;
    
    /// <summary>
    /// ManagerRoleListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ManagerRoleListUpdatePanel;
    
    /// <summary>
    /// AddRoleTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox AddRoleTitle;
    
    /// <summary>
    /// AddRole 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button AddRole;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// RoleId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RoleId;
    
    /// <summary>
    /// RoleTitle 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox RoleTitle;
    
    /// <summary>
    /// AddTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label AddTime;
    
    /// <summary>
    /// IsAdmin 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox IsAdmin;
    
    /// <summary>
    /// HouTaiTreeView 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TreeView HouTaiTreeView;
    
    /// <summary>
    /// ManagerTreeView 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TreeView ManagerTreeView;
    
    /// <summary>
    /// ManagerRoleEditPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel ManagerRoleEditPanel;
    
    /// <summary>
    /// ManagerRoleEditUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel ManagerRoleEditUpdatePanel;
}
