/*
 * Checks single pages, article lists and details, notices and the site search against rows written
 * straight into the database. The helpers insert a menu, a single page, an article class or an
 * article and return the new id. They take a language argument where a test needs language 2.
 * Names carry a per-test prefix so HTML checks see only that test's rows.
 */
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>Single pages, articles, notices and the site search (issue 10), on rows shaped as the back office writes them.</summary>
    [Collection("Site")]
    public class PublicContentTests
    {
        private readonly SiteFixture _site;

        public PublicContentTests(SiteFixture site)
        {
            _site = site;
        }

        private string Menu(string file, int attributer, int language, int encrypt = 0)
        {
            // These tests use attributer 0 for single-page menus and 1 for article menus. encrypt
            // 1 makes the menu members-only.
            return _site.Insert($"INSERT INTO menu (MenuName,FileName,Attributer,Encrypt,Show,SiteLanguage) VALUES ('{file}','{file}',{attributer},{encrypt},1,{language})");
        }

        private string SinglePage(string file, string menuId, string parentId, string content, int language = 1)
        {
            // The title is the file name plus a fixed suffix, which the title, side menu and path
            // checks look for.
            return _site.Insert($"INSERT INTO SinglePage (Title,FileName,MenuId,ParentId,PageContent,SiteLanguage) VALUES ('{file}标题','{file}',{menuId},{parentId},'{content}',{language})");
        }

        private string ArticleClass(string file, string menuId, string parentId, int language = 1)
        {
            return _site.Insert($"INSERT INTO ArticleClass (ClassName,FileName,MenuId,ParentId,SiteLanguage) VALUES ('{file}类','{file}',{menuId},{parentId},{language})");
        }

        private string Article(string classId, string menuId, string title, string addTime, int language = 1)
        {
            return _site.Insert($"INSERT INTO Article (ArticleClassId,Title,Author,ArticleContent,MenuId,AddTime,SiteLanguage) VALUES ({classId},'{title}','李四','{title}的正文',{menuId},'{addTime}',{language})");
        }

        private static int Hits(string html)
        {
            // Counts list items that open with a single-quoted link. Both search hits and article
            // list entries use this form, so it counts entries on either page.
            return Regex.Matches(html, "<li><a href='").Count;
        }

        [Fact]
        public void SinglePageShowsWithSideMenuAndPathHome()
        {
            string menu = Menu("p10about", 0, 1);
            string parent = SinglePage("p10about", menu, "0", "<p>关于内容</p>");
            // The child's ParentId points at the parent page, which gives the side menu and the
            // path their two levels.
            SinglePage("p10history", menu, parent, "<p>历史内容</p>");
            string html = new Browser(_site).Get("Page.aspx?FileName=p10history&Language=1");
            Assert.Contains("<p>历史内容</p>", html);
            // The window title joins the page title and the site name.
            Assert.Contains("p10history标题 - 企业网站", html);
            // The side menu nests the child's link in a list under its parent's link.
            Assert.Contains("<a href=\"Page.aspx?FileName=p10about&amp;Language=1\">p10about标题</a><ul><li><a href=\"Page.aspx?FileName=p10history&amp;Language=1\">", html);
            // The path runs from the home link to the parent page.
            Assert.Contains("<a href=\"Index.aspx?Language=1\" >首页</a>&gt;<a href=\"Page.aspx?FileName=p10about&amp;Language=1\">", html);
        }

        [Fact]
        public void SinglePageAnswers404WhenUnknownOrInTheOtherLanguage()
        {
            // The menu and the page are both language 2.
            SinglePage("p10english", Menu("p10english", 0, 2), "0", "English text", 2);
            Browser browser = new Browser(_site);
            Assert.Contains("English text", browser.Get("Page.aspx?FileName=p10english&Language=2"));
            // The same file asked for in language 1 answers 404, and so does a file name that
            // doesn't exist.
            browser.Get("Page.aspx?FileName=p10english&Language=1");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);
            browser.Get("Page.aspx?FileName=p10nothing&Language=1");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);
        }

        [Fact]
        public void MembersOnlyPageShowsOnlyToAMemberWithTheRight()
        {
            string page = SinglePage("p10secret", Menu("p10secret", 0, 1, 1), "0", "会员内容");
            // The role's RoleList carries an entry built from type 0 and this page id followed by
            // a comma.
            string role = _site.Insert($"INSERT INTO memberRole (Title,RoleList,SiteLanguage) VALUES ('p10','0_{page},',1)");
            _site.Sql($"INSERT INTO Member (MemberName,Password,RoleId,SiteLanguage) VALUES ('p10member','6FA59390F8AB99F68A106F057BAB1BA0',{role},1);");
            Browser browser = new Browser(_site);
            string html = browser.Get("Page.aspx?FileName=p10secret&Language=1");
            Assert.Contains("此栏目只对会员开放，请先登录。", html);
            Assert.DoesNotContain("会员内容", html);
            // Signing in within the same browser is what lets the next view show the content.
            browser.Json("WS_Member.asmx/Login", "{\"memberName\":\"p10member\",\"password\":\"member10\"}");
            Assert.Contains("会员内容", browser.Get("Page.aspx?FileName=p10secret&Language=1"));
        }

        [Fact]
        public void PageSpecificMasterIsUsedElseTheDefault()
        {
            string menu = Menu("p10own", 0, 1);
            SinglePage("p10own", menu, "0", "x");
            SinglePage("p10plain", menu, "0", "x");
            string folder = Path.Combine(_site.Root, "Master", "zh-CN");
            Directory.CreateDirectory(folder);
            // Copies the default Page.master into the language folder under the file name plus
            // -0_1, swapping its main id for own. The marker shows which master served each page.
            File.WriteAllText(Path.Combine(folder, "p10own-0_1.master"), File.ReadAllText(Path.Combine(_site.Root, "Master", "Default", "Page.master")).Replace("id=\"main\"", "id=\"own\""));
            Browser browser = new Browser(_site);
            Assert.Contains("id=\"own\"", browser.Get("Page.aspx?FileName=p10own&Language=1"));
            // The other page has no master of its own, so it keeps the default's id.
            Assert.Contains("id=\"main\"", browser.Get("Page.aspx?FileName=p10plain&Language=1"));
        }

        [Fact]
        public void ArticleListHoldsAllSubclassesNewestFirst()
        {
            string menu = Menu("a10top", 1, 1);
            string top = ArticleClass("a10top", menu, "0");
            string sub = ArticleClass("a10sub", menu, top);
            string other = ArticleClass("a10other", menu, "0");
            Article(top, menu, "a10oldest", "2020-01-01 00:00:00");
            // The newest article sits two levels below the top class, so the list must reach
            // sub-subclasses.
            Article(ArticleClass("a10subsub", menu, sub), menu, "a10newest", "2022-01-01 00:00:00");
            Article(sub, menu, "a10middle", "2021-01-01 00:00:00");
            // a10other is a separate root class, and its newer article must stay out.
            Article(other, menu, "a10elsewhere", "2023-01-01 00:00:00");
            string html = new Browser(_site).Get("Article.aspx?FileName=a10top&Language=1");
            // One regex checks the order newest, middle, oldest, with the newest date shown only
            // as its day.
            Assert.Matches("a10newest</a>.*<span class=\"time\">2022-01-01</span>.*a10middle</a>.*a10oldest</a>", html.Replace("\n", ""));
            Assert.DoesNotContain("a10elsewhere", html);
        }

        [Fact]
        public void ArticleListPagesByArticlePageSize()
        {
            string menu = Menu("a10many", 1, 1);
            string cls = ArticleClass("a10many", menu, "0");
            // Inserts 21 articles one day apart. With 20 per page, page one shows numbers 21 down
            // to 2, and page two holds only number 1.
            _site.Sql($"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<21) INSERT INTO Article (ArticleClassId,Title,MenuId,AddTime,SiteLanguage) SELECT {cls},'a10no'||i,{menu},datetime('2020-01-01','+'||i||' days'),1 FROM n;");
            Browser browser = new Browser(_site);
            string first = browser.Get("Article.aspx?FileName=a10many&Language=1");
            Assert.Equal(20, Hits(first));
            // The trailing < keeps a10no21 from being confused with a longer title. On page two it
            // keeps a10no1 from matching a10no10 through a10no19.
            Assert.Contains("a10no21<", first);
            Assert.Contains("page=2", first);
            string second = browser.Get("Article.aspx?FileName=a10many&Language=1&page=2");
            Assert.Equal(1, Hits(second));
            Assert.Contains("a10no1<", second);
        }

        [Fact]
        public void ArticleDetailShowsAuthorAndDateAndAnswers404ForAWrongId()
        {
            string menu = Menu("d10news", 1, 1);
            string id = Article(ArticleClass("d10news", menu, "0"), menu, "d10title", "2023-04-05 06:07:08");
            Browser browser = new Browser(_site);
            string html = browser.Get($"ArticleDetail.aspx?FileName=d10news&Id={id}&Language=1");
            Assert.Contains("d10title的正文", html);
            Assert.Contains("作者：李四", html);
            Assert.Contains("发布时间：2023-04-05<", html);
            // An id that matches no row answers 404 instead of an empty page.
            browser.Get($"ArticleDetail.aspx?FileName=d10news&Id=999999&Language=1");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);
        }

        [Fact]
        public void EnglishArticleShowsInEnglishOnly()
        {
            string menu = Menu("d10english", 1, 2);
            string id = Article(ArticleClass("d10english", menu, "0", 2), menu, "d10hello", "2023-04-05 06:07:08", 2);
            Browser browser = new Browser(_site);
            Assert.Contains("d10hello</a>", browser.Get("Article.aspx?FileName=d10english&Language=2"));
            Assert.Contains("d10hello的正文", browser.Get($"ArticleDetail.aspx?FileName=d10english&Id={id}&Language=2"));
            // The right id asked for in the other language is a 404.
            browser.Get($"ArticleDetail.aspx?FileName=d10english&Id={id}&Language=1");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);
        }

        [Fact]
        public void NoticeShows()
        {
            string id = _site.Insert("INSERT INTO Notice (Title,NoticeContent,AddTime,SiteLanguage) VALUES ('n10放假通知','<p>n10国庆放假</p>','2024-10-01 08:00:00',1)");
            // The notice page is reached by id and language alone, with no menu row.
            string html = new Browser(_site).Get($"NoticeDatail.aspx?Id={id}&Language=1");
            Assert.Contains("n10放假通知", html);
            Assert.Contains("<p>n10国庆放假</p>", html);
            Assert.Contains("&gt;网站公告</div>", html);
        }

        [Fact]
        public void SearchFindsPagesArticlesPicturesAndProducts()
        {
            SinglePage("s10page", Menu("s10page", 0, 1), "0", "s10word");
            string menu = Menu("s10news", 1, 1);
            string article = Article(ArticleClass("s10news", menu, "0"), menu, "s10word", "2023-01-01 00:00:00");
            // The class and the picture go in one call so last_insert_rowid() links them. The
            // class has no menu, and the product below is inserted the same way.
            string pic = _site.Insert("INSERT INTO PicClass (ClassName,FileName,SiteLanguage) VALUES ('s10pics','s10pics',1); INSERT INTO Pic (PicClassId,Title,SiteLanguage) VALUES (last_insert_rowid(),'s10word图',1)");
            string product = _site.Insert("INSERT INTO ProductClass (ClassName,FileName,SiteLanguage) VALUES ('s10goods','s10goods',1); INSERT INTO Product (ProductClassId,ProductName,SiteLanguage) VALUES (last_insert_rowid(),'s10word机',1)");
            string html = new Browser(_site).Get("PelsaVioSearch.aspx?key=s10word&Language=1");
            // One hit each for the page, the article, the picture and the product.
            Assert.Equal(4, Hits(html));
            // The page matched on its content, not its title. The hit links use lowercase page
            // names.
            Assert.Contains("<a href='page.aspx?FileName=s10page&Language=1'>s10page标题</a>", html);
            Assert.Contains($"<a href='ArticleDetail.aspx?FileName=s10news&Language=1&Id={article}'>s10word</a>", html);
            Assert.Contains($"<a href='picDetail.aspx?FileName=s10pics&Language=1&Id={pic}'>s10word图</a>", html);
            Assert.Contains($"<a href='productDetail.aspx?FileName=s10goods&Language=1&Id={product}'>s10word机</a>", html);
            // The lowercase page.aspx form used by the hit link still opens the page.
            Assert.Contains("s10word", new Browser(_site).Get("page.aspx?FileName=s10page&Language=1"));
        }

        [Fact]
        public void SearchFromTheBoxPagesThroughTheHits()
        {
            // 21 single pages share the content word, one more than a page of 20 hits.
            _site.Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<21) INSERT INTO SinglePage (Title,FileName,PageContent,SiteLanguage) SELECT 's10hit'||i,'s10hit'||i,'s10many',1 FROM n;");
            Browser browser = new Browser(_site);
            // The search page is opened without a key, so the hits come only from the search box.
            browser.Get("PelsaVioSearch.aspx?Language=1");
            Assert.Equal(20, Hits(browser.Click("SearchButton", "KeyTextBox", "s10many")));
            // Reads the pager's postback target from the HTML-encoded __doPostBack call for page
            // 2, because the control's full name depends on its naming containers.
            string pager = Regex.Match(browser.Html, "__doPostBack\\(&#39;([^&]*SearchListPager)&#39;,&#39;2&#39;").Groups[1].Value;
            string second = browser.PostBack(pager, "2");
            Assert.Equal(1, Hits(second));
            // Page two holds the single leftover hit, s10hit21.
            Assert.Contains(">s10hit21</a>", second);
        }
    }
}
