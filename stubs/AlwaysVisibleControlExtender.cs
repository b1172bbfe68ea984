// Stand-in for AjaxControlToolkit.AlwaysVisibleControlExtender: pins its target with a fixed-position style.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AlwaysVisibleControlExtender : Control
    {
        public string TargetControlID { get; set; }
        public int HorizontalOffset { get; set; }
        public int VerticalOffset { get; set; }
        /// <summary>Left, Center or Right.</summary>
        public string HorizontalSide { get; set; }
        /// <summary>Top, Middle or Bottom.</summary>
        public string VerticalSide { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = string.IsNullOrEmpty(TargetControlID) ? null : NamingContainer.FindControl(TargetControlID);
            if (target == null) return;
            string x = HorizontalSide == "Right" ? "right:" + HorizontalOffset + "px"
                : HorizontalSide == "Center" ? "left:50%" : "left:" + HorizontalOffset + "px";
            string y = VerticalSide == "Bottom" ? "bottom:" + VerticalOffset + "px"
                : VerticalSide == "Middle" ? "top:50%" : "top:" + VerticalOffset + "px";
            writer.Write("<style type=\"text/css\">#{0}{{position:fixed;{1};{2};z-index:1000}}</style>", target.ClientID, x, y);
        }
    }
}
