public partial class manage_MemberAgreement {
    
    /// <summary>
    /// AgreementContent 控件。
    /// </summary>
    protected global::FredCK.FCKeditorV2.FCKeditor AgreementContent;
    
    /// <summary>
    /// GuestRoleIdList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList GuestRoleIdList;
    
    /// <summary>
    /// RegMemberRoleIdList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList RegMemberRoleIdList;
    
    /// <summary>
    /// Save 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Save;
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
}
