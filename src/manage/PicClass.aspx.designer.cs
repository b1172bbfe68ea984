public partial class manage_PicClass {
    
    /// <summary>
    /// Msg 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Msg;
    
    /// <summary>
    /// MsgUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel MsgUpdatePanel;
    
    /// <summary>
    /// PicClassList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView PicClassList;
    
    /// <summary>
    /// PicClassListUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel PicClassListUpdatePanel;
    
    /// <summary>
    /// ClassList 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ClassList;
    
    /// <summary>
    /// ClassName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ClassName;
    
    /// <summary>
    /// FileName 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox FileName;
    
    /// <summary>
    /// OrderId 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox OrderId;
    
    /// <summary>
    /// AddPicClassUpdatePanel 控件。
    /// </summary>
    protected global::System.Web.UI.UpdatePanel AddPicClassUpdatePanel;
}
