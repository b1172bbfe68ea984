public partial class manage_MemberRole {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// MemberRoleList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MemberRoleList;
    
    /// <summary>
    /// MemberRoleListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MemberRoleListUpdatePanel;
    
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
    /// MemberTreeView 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TreeView MemberTreeView;
    
    /// <summary>
    /// MemberRoleEditPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel MemberRoleEditPanel;
    
    /// <summary>
    /// MemberRoleEditUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MemberRoleEditUpdatePanel;
}
