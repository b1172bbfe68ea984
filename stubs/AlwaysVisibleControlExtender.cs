// Stand-in for AjaxControlToolkit.AlwaysVisibleControlExtender: pins its target with a fixed-position style.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AlwaysVisibleControlExtender : Control
    {
        public string TargetControlID { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = string.IsNullOrEmpty(TargetControlID) ? null : NamingContainer.FindControl(TargetControlID);
            // A missing or unknown TargetControlID renders nothing in this stub, where the
            // toolkit's extender throws.
            if (target == null) return;
            writer.Write("<style type=\"text/css\">#{0}{{position:fixed;left:0;top:0;z-index:1000}}</style>", target.ClientID);
        }
    }
}
