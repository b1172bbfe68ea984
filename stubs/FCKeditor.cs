// Stand-in for FredCK.FCKeditorV2.FCKeditor (the FCKeditor.Net HTML editor control): a plain <textarea>.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace FredCK.FCKeditorV2
{
    [ValidationProperty("Value")]
    public class FCKeditor : WebControl, IPostBackDataHandler
    {
        /// <summary>
        /// This stub renders a plain textarea, where FCKeditor writes hidden fields and an iframe
        /// that loads the editor.
        /// </summary>
        public FCKeditor() : base(HtmlTextWriterTag.Textarea) { }

        public string Value
        {
            get { return (string)ViewState["Value"] ?? ""; }
            set { ViewState["Value"] = value; }
        }

        /// <summary>Fills Value with the named template of ~/fckeditor/fcktemplates.xml.</summary>
        public void LoadTemplate(string name)
        {
            var doc = new XmlDocument();
            doc.Load(HttpContext.Current.Server.MapPath("~/fckeditor/fcktemplates.xml"));
            foreach (XmlElement template in doc.SelectNodes("/Templates/Template"))
                if (template.GetAttribute("title") == name) Value = template["Html"].InnerText;
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "10");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("\n"); // a browser drops the first newline of a textarea
            writer.Write(HttpUtility.HtmlEncode(Value));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Value) return false;
            Value = posted;
            return true;
        }

        public void RaisePostDataChangedEvent() { }
    }
}
