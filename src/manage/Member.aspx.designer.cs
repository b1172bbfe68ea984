public partial class manage_Member {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// IsSearch 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField IsSearch;
    
    /// <summary>
    /// MemberNameKey 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox MemberNameKey;
    
    /// <summary>
    /// MemberList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView MemberList;
    
    /// <summary>
    /// MemberListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MemberListUpdatePanel;
    
    /// <summary>
    /// EditId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField EditId;
    
    /// <summary>
    /// TempPassword 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField TempPassword;
    
    /// <summary>
    /// ShowMemberId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label ShowMemberId;
    
    /// <summary>
    /// MemberName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox MemberName;
    
    /// <summary>
    /// PassWord 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox PassWord;
    
    /// <summary>
    /// RoleList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList RoleList;
    
    /// <summary>
    /// FullName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox FullName;
    
    /// <summary>
    /// Sex 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButtonList Sex;
    
    /// <summary>
    /// Email 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Email;
    
    /// <summary>
    /// Tel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Tel;
    
    /// <summary>
    /// Fax 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Fax;
    
    /// <summary>
    /// Address 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Address;
    
    /// <summary>
    /// QQ 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox QQ;
    
    /// <summary>
    /// Msn 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Msn;
    
    /// <summary>
    /// RegTime 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RegTime;
    
    /// <summary>
    /// RegIp 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label RegIp;
    
    /// <summary>
    /// MemberEditPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel MemberEditPanel;
    
    /// <summary>
    /// MemberSaveUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MemberSaveUpdatePanel;
}
