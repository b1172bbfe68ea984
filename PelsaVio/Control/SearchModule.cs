/*
 * Renders a text box and a button. The button's server click redirects to the search page with the
 * trimmed, URL-encoded text as key and the current language, so the search itself runs on that
 * page; empty text is sent as well.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>The search box: a text box and a button that open PelsaVioSearch.aspx with the words in key.</summary>
    public class SearchModule : CompositeControl
    {
        private TextBox keyBox;

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            keyBox = new TextBox();
            keyBox.ID = "SearchModuleKey";
            Controls.Add(keyBox);
            Button searchButton = new Button();
            searchButton.ID = "SearchModuleButton";
            searchButton.Text = (string)HttpContext.GetGlobalResourceObject("WebResourcesGlobal", "SearchModule_SearchButton");
            // Turning validation off lets the search post back even when other validators on the
            // page fail.
            searchButton.CausesValidation = false;
            searchButton.Click += new EventHandler(SearchButton_Click);
            Controls.Add(searchButton);
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            Page.Response.Redirect("~/PelsaVioSearch.aspx?key=" + HttpUtility.UrlEncode(keyBox.Text.Trim()) + "&Language=" + Website.GetLanguage());
        }
    }
}
