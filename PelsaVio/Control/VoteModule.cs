/*
 * Shows one vote and lets the visitor vote or see the counts without a postback. OnPreRender reads
 * the vote row and registers the script only when a vote is found. Render writes the options with
 * the control's ClientID as both the input name and the box id, which the script uses to find the
 * inputs, the count places and the message span.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using PelsaVio.Data;
using PelsaVio.Web;

namespace PelsaVio.Control
{
    /// <summary>
    /// A vote of the visitor's language (the one VoteId names, else the newest): its options as radio buttons, or
    /// check boxes when the vote's Type is set, a button that sends the chosen positions ("1|0|1") to WS_Vote.Submit
    /// and one that shows WS_Vote.VoteValueList's counts, both through the ScriptManager's proxy of WS_Vote.asmx.
    /// </summary>
    public class VoteModule : System.Web.UI.Control
    {
        /// <summary>
        /// Voting sends one "1" or "0" per option in page order: with the first and third of three
        /// checked it sends "1|0|1", and with none checked it shows text 2 and sends nothing. Each
        /// returned count goes into the em at the same position through parseInt, so "12+" shows as
        /// 12. A "+" in the first count selects message 1, otherwise message 0.
        /// </summary>
        private const string Script = @"
function VoteModule_Vote(box, voteId) {
    var inputs = document.getElementById(box).getElementsByTagName('input'), chosen = [], any = false;
    for (var i = 0; i < inputs.length; i++)
        if (inputs[i].name == box) { chosen.push(inputs[i].checked ? '1' : '0'); any = any || inputs[i].checked; }
    if (!any) { VoteModule_Message(box, 2); return; }
    WS_Vote.Submit(voteId, chosen.join('|'), function (counts) {
        VoteModule_Counts(box, counts);
        VoteModule_Message(box, counts[0].indexOf('+') < 0 ? 0 : 1);
    });
}
function VoteModule_Show(box, voteId) {
    WS_Vote.VoteValueList(voteId, function (counts) { VoteModule_Counts(box, counts); });
}
function VoteModule_Counts(box, counts) {
    var places = document.getElementById(box).getElementsByTagName('em');
    for (var i = 0; i < counts.length && i < places.length; i++) places[i].innerHTML = parseInt(counts[i], 10) + VoteModule_Texts[3];
}
function VoteModule_Message(box, n) {
    document.getElementById(box).getElementsByTagName('span')[0].innerHTML = VoteModule_Texts[n];
}
";

        private DataRow vote;

        /// <summary>The vote to show; 0 (the default) shows the newest vote of the visitor's language.</summary>
        public int VoteId { get; set; }

        private static string Text(string key)
        {
            return (string)HttpContext.GetGlobalResourceObject("WebResourcesGlobal", key);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            IDb db = new DbFactory().DriverDb();
            db.Open();
            // With VoteId 0 the @p1=0 test matches every vote of the language, and the VoteId DESC
            // order picks the highest id; otherwise only that id can match. With SqliteDb, TopRow
            // returns every value as a string, which the string casts below rely on.
            vote = db.TopRow("VoteId,Title,Type,LabelStr", "Vote", "SiteLanguage=@p0 AND (@p1=0 OR VoteId=@p1)", "VoteId DESC", Website.GetLanguage(), VoteId);
            db.Close();
            if (vote != null)
                Page.ClientScript.RegisterClientScriptBlock(typeof(VoteModule), "VoteModule", string.Format("var VoteModule_Texts = ['{0}', '{1}', '{2}', '{3}'];",
                    HttpUtility.JavaScriptStringEncode(Text("VoteModule_VoteMsg0")), HttpUtility.JavaScriptStringEncode(Text("VoteModule_VoteMsg1")),
                    HttpUtility.JavaScriptStringEncode(Text("VoteModule_VoteMsg2")), HttpUtility.JavaScriptStringEncode(Text("VoteModule_VoteUnit"))) + Script, true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (vote == null)
                return;
            // Type is compared to "true" in any case; any other value gives radio buttons.
            string type = ((string)vote["Type"]).ToLower() == "true" ? "checkbox" : "radio";
            writer.Write("<div id=\"{0}\" class=\"voteModule\"><h2>{1}</h2><ul>", ClientID, HttpUtility.HtmlEncode((string)vote["Title"]));
            // Each "|"-separated label becomes one option with an empty em for its count.
            foreach (string label in ((string)vote["LabelStr"]).Split('|'))
                writer.Write("<li><label><input type=\"{0}\" name=\"{1}\" />{2}</label> <em></em></li>", type, ClientID, HttpUtility.HtmlEncode(label));
            string call = string.Format("('{0}', '{1}')", ClientID, vote["VoteId"]);
            writer.Write("</ul><input type=\"button\" value=\"{0}\" onclick=\"VoteModule_Vote{1}\" /> <input type=\"button\" value=\"{2}\" onclick=\"VoteModule_Show{1}\" /> <span class=\"msg\"></span></div>",
                HttpUtility.HtmlAttributeEncode(Text("VoteModule_VoteButton")), call, HttpUtility.HtmlAttributeEncode(Text("VoteModule_ShowButton")));
        }
    }
}
