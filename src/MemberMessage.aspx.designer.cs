public partial class MemberMessage {
    
    /// <summary>
    /// NoLoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel NoLoginPanel;
    
    /// <summary>
    /// SiteMapPath 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Literal SiteMapPath;
    
    /// <summary>
    /// MessageListRepeater 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Repeater MessageListRepeater;
    
    /// <summary>
    /// MessageListPager 控件。
    /// </summary>
    protected global::Wuqi.Webdiyer.AspNetPager MessageListPager;
    
    /// <summary>
    /// LoginPanel 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel LoginPanel;
}
