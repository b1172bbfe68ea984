// Stand-in for Wuqi.Webdiyer.AspNetPager (the AspNetPager list pager control): URL paging only.
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class PageChangingEventArgs : EventArgs
    {
        public PageChangingEventArgs(int newPageIndex) { NewPageIndex = newPageIndex; }
        public int NewPageIndex { get; private set; }
    }

    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    /// <summary>Pages by the query-string parameter "page": a first GET raises PageChanging then
    /// PageChanged with that index (not while the pager is hidden), and the links it renders carry the page number; without
    /// UrlPaging the links post back and raise the same events.</summary>
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        private int _pageSize = 10;

        public AspNetPager() : base(HtmlTextWriterTag.Div) { }

        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
            set { ViewState["CurrentPageIndex"] = value; }
        }
        public int PageSize { get { return _pageSize; } set { _pageSize = value > 0 ? value : 10; } }
        public int RecordCount { get; set; }
        /// <summary>Links are URLs when true, post-backs when false.</summary>
        public bool UrlPaging { get; set; }
        public bool EnableUrlRewriting { get; set; }
        /// <summary>%Name% takes the query-string value Name, {0} the page number.</summary>
        public string UrlRewritePattern { get; set; }
        /// <summary>
        /// These texts are stored but never rendered, since this stub has no page-index box or
        /// submit button; AspNetPager draws both with these texts.
        /// </summary>
        public string PageIndexOutOfRangeErrorMessage { get; set; }
        public string InvalidPageIndexErrorMessage { get; set; }
        public string SubmitButtonText { get; set; }

        public event PageChangingEventHandler PageChanging;
        public event EventHandler PageChanged;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This stub reads the page query parameter and raises both events on every first GET,
            // whether or not UrlPaging is set; AspNetPager reads the query string only in URL
            // paging mode.
            if (Page.IsPostBack || !Visible) return;
            int index;
            if (!int.TryParse(Page.Request.QueryString["page"], out index) || index < 1) index = 1;
            RaisePostBackEvent(index.ToString());
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index = int.Parse(eventArgument);
            if (PageChanging != null) PageChanging(this, new PageChangingEventArgs(index));
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        private int PageCount { get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); } }

        protected override void Render(HtmlTextWriter writer)
        {
            if (PageCount > 1) base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = PageCount;
            int current = Math.Min(Math.Max(CurrentPageIndex, 1), count);
            // The ten-link window and the link texts are fixed in this stub, where AspNetPager
            // takes them from NumericButtonCount and its page-text properties.
            int first = Math.Max(1, Math.Min(current - 5, count - 9)), last = Math.Min(count, first + 9);
            WriteLink(writer, 1, "首页", current);
            WriteLink(writer, Math.Max(1, current - 1), "上一页", current);
            for (int i = first; i <= last; i++) WriteLink(writer, i, i.ToString(), current);
            WriteLink(writer, Math.Min(count, current + 1), "下一页", current);
            WriteLink(writer, count, "尾页", current);
        }

        private void WriteLink(HtmlTextWriter writer, int index, string text, int current)
        {
            if (index == current)
                writer.Write("<span>{0}</span> ", text);
            else
                writer.Write("<a href=\"{0}\">{1}</a> ", HttpUtility.HtmlAttributeEncode(UrlPaging ? PageUrl(index) : Page.ClientScript.GetPostBackClientHyperlink(this, index.ToString())), text);
        }

        private string PageUrl(int index)
        {
            var query = Page.Request.QueryString;
            if (EnableUrlRewriting)
                return Regex.Replace(string.Format(UrlRewritePattern, index), "%(\\w+)%",
                    m => HttpUtility.UrlEncode(query[m.Groups[1].Value] ?? ""));
            var url = new StringBuilder("?");
            foreach (string key in query.AllKeys)
            {
                if (key == null || string.Equals(key, "page", StringComparison.OrdinalIgnoreCase)) continue;
                url.Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(query[key])).Append('&');
            }
            return url.Append("page=").Append(index).ToString();
        }
    }
}
