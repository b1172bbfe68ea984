/*
 * Checks the frame around the public pages: the title per language, URL rewriting switched on in
 * web.config, the member sign-in box, enabling and deleting templates in the back office, and the
 * error page redirect. The rewriting test edits the site's web.config and polls until the site
 * behaves the new way. It restores the file in finally and polls again until the old behaviour
 * returns, so later tests see the site as it was. The template tests sign in as admin and press
 * buttons found in the template list by folder name.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace PelsaVio.Tests
{
    [Collection("Site")]
    public class PublicFrameTests
    {
        private readonly SiteFixture _site;

        public PublicFrameTests(SiteFixture site)
        {
            _site = site;
        }

        private static string Title(string html)
        {
            // Singleline lets the title span lines, and the lazy group drops the surrounding
            // whitespace. With no title the group fails and Value is an empty string.
            return Regex.Match(html, "<title>\\s*(.*?)\\s*</title>", RegexOptions.Singleline).Groups[1].Value;
        }

        /// <summary>The name of a button in the template list's row of the given folder.</summary>
        private static string RowButton(string html, string folder, string button)
        {
            // The lazy .*? stops at the first matching button after the folder's span, which is
            // the one in that row. The $ is escaped to match the separator in the control's name
            // literally.
            return Regex.Match(html, ">" + folder + "</span>.*?name=\"([^\"]*\\$" + button + ")\"", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void HomePageShowsTheSiteTitle()
        {
            Assert.Equal("企业网站", Title(new Browser(_site).Get("")));
        }

        [Fact]
        public void LanguageIsKeptForTheVisitAndRefusedWhenNotDigits()
        {
            Browser b = new Browser(_site);
            // Language 2 given once is kept for the visit, so the following requests without a
            // Language value, or with one that isn't all digits, stay English.
            Assert.Equal("Company Website", Title(b.Get("Index.aspx?Language=2")));
            Assert.Equal("Company Website", Title(b.Get("Index.aspx")));
            Assert.Equal("Company Website", Title(b.Get("Index.aspx?Language=1%20OR%201=1")));
            // A fresh browser with a non-digit value falls back to language 1.
            Assert.Equal("企业网站", Title(new Browser(_site).Get("Index.aspx?Language=x2")));
        }

        /// <summary>Whether the rewritten article list shows the text; the given answer while the site restarts.</summary>
        private static bool Shows(Browser b, string text, bool restarting)
        {
            // A failed request returns restarting, so both waiting loops keep polling while
            // web.config restarts the site.
            try { return b.Get("r9news-1_1.html").Contains(text); }
            catch (System.AggregateException) { return restarting; }
        }

        [Fact]
        public void RewrittenLinksOpenTheirPagesWhenRewritingIsOn()
        {
            // This rewritten home address is checked before web.config is changed.
            Assert.Equal("Company Website", Title(new Browser(_site).Get("index_2.html")));
            // Sql answers the result of the final SELECT, here the new menu id.
            string menu = _site.Sql("INSERT INTO menu (MenuName,FileName,Attributer,Show,SiteLanguage) VALUES ('r9news','r9news',1,1,1); SELECT last_insert_rowid();");
            // The articles look up their class by MenuId. The x after each number keeps r9no2x
            // apart from r9no21x.
            _site.Sql("INSERT INTO ArticleClass (ClassName,FileName,MenuId,ParentId,SiteLanguage) VALUES ('r9news','r9news'," + menu + ",0,1);"
                + "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<21) INSERT INTO Article (ArticleClassId,Title,MenuId,AddTime,SiteLanguage)"
                + " SELECT (SELECT ArticleClassId FROM ArticleClass WHERE MenuId=" + menu + "),'r9no'||i||'x'," + menu + ",datetime('2020-01-01','+'||i||' days'),1 FROM n;");
            string config = Path.Combine(_site.Root, "web.config"), text = File.ReadAllText(config);
            // Changing web.config makes ASP.NET restart the application, hence the polling that
            // follows.
            File.WriteAllText(config, text.Replace("\"IsURLRewriter\" value=\"false\"", "\"IsURLRewriter\" value=\"true\""));
            try
            {
                Browser b = new Browser(_site);
                // Polls up to 60 times at 500 ms, about 30 seconds, until the list shows rewritten
                // pager links.
                for (int i = 0; i < 60 && !Shows(b, "./r9news-1_1_2.html", false); i++) System.Threading.Thread.Sleep(500);
                Assert.Contains("href=\"./r9news-1_1_2.html\"", b.Html);
                Assert.Contains("href=\"index_1.html\"", b.Html);
                // Page two of the 21 articles holds only the oldest, r9no1x.
                Assert.Contains("r9no1x<", b.Get("r9news-1_1_2.html"));
                Assert.DoesNotContain("r9no2x<", b.Html);
            }
            finally
            {
                // Puts the original text back whatever happened, then waits until the rewritten
                // links are gone again.
                File.WriteAllText(config, text);
                for (int i = 0; i < 60 && Shows(new Browser(_site), "./r9news-1_1_2.html", true); i++) System.Threading.Thread.Sleep(500);
            }
        }

        [Fact]
        public void MemberSignsInWithTheBoxAndOutAgain()
        {
            // the password "pw9" as Function.MD5 stores it
            _site.Sql("INSERT INTO member (MemberName,Password,RoleId) VALUES ('box9','159DF4FECFDAF332C4293DFCAC7063B7',2);");
            Browser b = new Browser(_site);
            string home = b.Get("Index.aspx");
            Assert.Contains("WS_Member.asmx/js", home);
            // The box's input ids carry the master's ctl00 prefix and appear HTML-encoded inside
            // the attribute.
            Assert.Contains("onclick=\"MemberLogin_Login(&#39;ctl00_MasterMemberLogin_MemberName&#39;, &#39;ctl00_MasterMemberLogin_Password&#39;", home);
            Assert.Contains("<a href=\"Register.aspx?Language=1\">注册会员</a>", home);
            // Signing in through the service changes what the next page view in this browser
            // shows.
            Assert.Contains("true", b.Json("WS_Member.asmx/Login", "{\"memberName\":\"box9\",\"password\":\"pw9\"}"));
            Assert.Contains("欢迎您，box9", b.Get("Index.aspx"));
            Assert.Contains("onclick=\"MemberLogin_Out(); return false;\">退出</a>", b.Html);
            b.Json("WS_Member.asmx/Out", "{}");
            Assert.DoesNotContain("欢迎您", b.Get("Index.aspx"));
            Assert.Contains("LoginButton", b.Html);
        }

        [Fact]
        public void EnabledTemplateBecomesTheMastersOfThePublicPages()
        {
            // The same tag name has a row per language, and only the language 1 content may
            // appear.
            _site.Sql("INSERT INTO CustomTag (CustomTagName,CustomTagContent,SiteLanguage) VALUES ('HomeTag','<b>c17tag</b>',1),('HomeTag','<b>c17english</b>',2);");
            Browser b = new Browser(_site);
            b.SignIn("admin", "admin");
            b.Get("manage/Template.aspx");
            b.Click(RowButton(b.Html, "Default", "EnabledBt"));
            Assert.Contains("模板启用成功！", b.Html);
            // Enabling writes the template's folder name into DefaultTemplate.txt among the site's
            // data files.
            Assert.Equal("Default", _site.DataFile("DefaultTemplate.txt"));
            string home = new Browser(_site).Get("Index.aspx");
            Assert.Contains("Master/zh-CN/css/style.css", home);
            Assert.Contains("LoginButton", home);
            Assert.Contains("WS_Member.asmx/js", home);
            Assert.Equal("企业网站", Title(home));
            Assert.Contains("<h1>企业网站</h1>", home);
            Assert.Contains("<b>c17tag</b>", home);
            Assert.DoesNotContain("c17english", home);
            foreach (string part in new[] { "<div class=\"picModule\">", "<div class=\"productModule\">", "<div class=\"noticeModule\">", "<ul class=\"friendLinkModule\">", "SearchModuleButton", "<meta name=\"keywords\" content=\"企业网站\" />", "<p>版权所有</p>" })
                Assert.Contains(part, home);
            // The enabled master must hold three menu module lists.
            Assert.Equal(3, Regex.Matches(home, "<ul class=\"menuModule\">").Count);
            Assert.Contains("SearchModuleButton", new Browser(_site).Get("PelsaVioSearch.aspx?Language=1"));
        }

        [Fact]
        public void DeletedTemplateLeavesTheList()
        {
            // A template folder made only for this test, so deleting it touches no other test's
            // data.
            string folder = Path.Combine(_site.Root, "App_Data", "Template", "old9");
            Directory.CreateDirectory(folder);
            Browser b = new Browser(_site);
            b.SignIn("admin", "admin");
            b.Get("manage/Template.aspx");
            b.Click(RowButton(b.Html, "old9", "DelBt"));
            Assert.Contains("模板删除成功！", b.Html);
            Assert.False(Directory.Exists(folder));
            Assert.DoesNotContain(">old9<", b.Html);
        }

        [Fact]
        public async Task ErrorPageSendsTheVisitorToTheConfiguredDomain()
        {
            // Redirects are not followed, so the 302 itself and its Location header can be
            // inspected.
            using (HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                HttpResponseMessage response = await client.GetAsync(_site.Url("error.aspx"));
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                // Only the authority of Location is compared, so whatever path the error page adds
                // doesn't matter.
                Assert.Equal("127.0.0.1:8080", response.Headers.Location.Authority);
            }
        }
    }
}
