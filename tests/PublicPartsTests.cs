/*
 * Drives the public pages through a Browser against the shared SiteFixture. Each test seeds rows
 * straight into the database with Sql or Insert, then asserts on the rendered HTML. Every test
 * tags its rows with its own prefix, such as m17, n17 or f17, so assertions pick out only its data
 * on the shared site. Language 1 and language 2 rows are seeded side by side, so each test also
 * checks that a page shows only the rows of the language it was asked for.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>The menu bars, notices, friend links, custom tag, search box and site details of the masters (issue 17).</summary>
    [Collection("Site")]
    public class PublicPartsTests
    {
        /// <summary>
        /// Shared by every test in the "Site" collection. Rows written here stay for later tests,
        /// so assertions look for prefixed names, not exact counts.
        /// </summary>
        private readonly SiteFixture _site;

        public PublicPartsTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void MenuBarsShowTheLanguagesShownMenusInOrder()
        {
            // Insert hands back the new menu's id as text, which is spliced into the next
            // statement as the article class's MenuId.
            string news = _site.Insert("INSERT INTO menu (MenuName,FileName,Attributer,Location,Target,Show,OrderId,SiteLanguage) VALUES ('m17news','m17news',1,0,'_self',1,902,1)");
            // OrderId 901 and 902 put m17about just before m17news; m17hidden has Show 0,
            // m17english belongs to language 2, and m17out carries an Href instead of a FileName.
            _site.Sql("INSERT INTO ArticleClass (ClassName,FileName,MenuId,ParentId,SiteLanguage) VALUES ('m17news','m17news'," + news + ",0,1);"
                + "INSERT INTO menu (MenuName,FileName,Attributer,Location,Href,Target,Show,OrderId,SiteLanguage) VALUES ('m17about','m17about',0,0,'','_self',1,901,1),"
                + "('m17hidden','m17hidden',2,0,'','_self',0,900,1),('m17out','',901,2,'http://example.invalid/x','_blank',1,0,1),('m17msg','m17msg',4,1,'','_self',1,0,1),('m17job','m17job',5,1,'','_self',1,0,1),('m17english','m17english',3,1,'','_self',1,0,2);");
            string home = new Browser(_site).Get("Index.aspx");
            // Both items must sit next to each other in this order, which checks the ascending
            // OrderId sort. Attributer 0 links to Page.aspx and 1 to Article.aspx, and the query's
            // & is written as &amp;.
            Assert.Contains("<li><a href=\"Page.aspx?FileName=m17about&amp;Language=1\" target=\"_self\">m17about</a></li><li><a href=\"Article.aspx?FileName=m17news&amp;Language=1\" target=\"_self\">m17news</a>", home);
            // A menu with an Href links straight to that address with its own target, not to a
            // site page.
            Assert.Contains("<a href=\"http://example.invalid/x\" target=\"_blank\">m17out</a>", home);
            Assert.Contains("<a href=\"Message.aspx?FileName=m17msg&amp;Language=1\" target=\"_self\">m17msg</a>", home);
            Assert.Contains("<a href=\"Job.aspx?FileName=m17job&amp;Language=1\" target=\"_self\">m17job</a>", home);
            Assert.DoesNotContain("m17hidden", home);
            Assert.DoesNotContain("m17english", home);
            Browser list = new Browser(_site);
            // The menu bar also renders on an inner page, and the article list for the seeded
            // class must answer 200.
            Assert.Contains(">m17about</a>", list.Get("Article.aspx?FileName=m17news&Language=1"));
            Assert.Equal(HttpStatusCode.OK, list.Status);
            // Language=2 swaps the whole menu bar; Attributer 3 links to Product.aspx.
            string english = new Browser(_site).Get("Index.aspx?Language=2");
            Assert.Contains("<a href=\"Product.aspx?FileName=m17english&amp;Language=2\" target=\"_self\">m17english</a>", english);
            Assert.DoesNotContain("m17about", english);
        }

        [Fact]
        public void HomePageListsTheNewestNoticesWithTheirLinks()
        {
            string first = _site.Insert("INSERT INTO Notice (Title,NoticeContent,SiteLanguage) VALUES ('n17one','n17body',1)");
            _site.Sql("INSERT INTO Notice (Title,SiteLanguage) VALUES ('n17two',1),('n17english',2);");
            Browser b = new Browser(_site);
            string home = b.Get("Index.aspx?Language=1");
            Assert.Contains("<h2>网站公告</h2>", home);
            // The first notice links to NoticeDatail.aspx, spelled as the site spells it, with its
            // id and language.
            Assert.Contains("<li><a href=\"NoticeDatail.aspx?Id=" + first + "&amp;Language=1\">n17one</a></li>", home);
            Assert.Contains(">n17two</a>", home);
            Assert.DoesNotContain("n17english", home);
            // The id from the home page link opens a detail page that shows the notice body.
            Assert.Contains("n17body", b.Get("NoticeDatail.aspx?Id=" + first + "&Language=1"));
        }

        [Fact]
        public void FriendLinksShowTheirTitleOrLogo()
        {
            // Type 0 is expected to show the title as link text. Type 1 is expected to show the
            // LogoPath image with the title as its alt text.
            _site.Sql("INSERT INTO FriendLink (Title,Type,Url,LogoPath,SiteLanguage) VALUES ('f17text',0,'http://text.invalid/','',1),('f17logo',1,'http://logo.invalid/','/UpLoad/f17.png',1),('f17english',0,'http://en.invalid/','',2);");
            string home = new Browser(_site).Get("Index.aspx?Language=1");
            Assert.Contains("<a href=\"http://text.invalid/\" target=\"_blank\">f17text</a>", home);
            Assert.Contains("<a href=\"http://logo.invalid/\" target=\"_blank\"><img src=\"/UpLoad/f17.png\" alt=\"f17logo\" /></a>", home);
            Assert.DoesNotContain("f17english", home);
        }

        [Fact]
        public void SearchBoxOpensTheSearchWithTheWords()
        {
            string menu = _site.Insert("INSERT INTO menu (MenuName,FileName,Attributer,Show,SiteLanguage) VALUES ('s17news','s17news',1,1,1)");
            // last_insert_rowid() in the second statement reads the ArticleClass row inserted just
            // before it in the same batch, so these two statements must stay in this order.
            _site.Sql("INSERT INTO ArticleClass (ClassName,FileName,MenuId,ParentId,SiteLanguage) VALUES ('s17news','s17news'," + menu + ",0,1);"
                + "INSERT INTO Article (ArticleClassId,Title,ArticleContent,MenuId,SiteLanguage) VALUES (last_insert_rowid(),'s17 found','text'," + menu + ",1);");
            Browser b = new Browser(_site);
            // The home page must be loaded first so that Click has the search form to fill in.
            b.Get("Index.aspx?Language=1");
            // Fills SearchModuleKey and presses SearchModuleButton. The site then moves to the
            // search page, with the words form-encoded in its query.
            string found = b.Click("SearchModuleButton", "SearchModuleKey", "s17 found");
            // The space in the words arrives as + in the address.
            Assert.Contains("PelsaVioSearch.aspx?key=s17+found&Language=1", b.Address.ToString());
            Assert.Contains(">s17 found</a>", found);
        }

        [Fact]
        public void HeadAndFootCarryTheSavedSiteDetails()
        {
            Browser admin = new Browser(_site);
            admin.SignIn("admin", "admin");
            // The postback on SiteLanguageList switches this admin session to editing language 2
            // before the settings page is opened.
            admin.PostBack("SiteLanguageList", "", "SiteLanguageList", "2");
            admin.Get("manage/Website.aspx");
            admin.Click("Save", "WebsiteName", "Company Website", "WebsiteTitle", "Company Website", "KeyWords", "k17 keys", "Description", "d17 \"text\"", "CopyRight", "c17 rights");
            // A fresh, signed-out Browser reads the home page of the language that was just saved.
            string home = new Browser(_site).Get("Index.aspx?Language=2");
            Assert.Contains("<meta name=\"keywords\" content=\"k17 keys\" />", home);
            // The double quotes in the saved description must come out HTML-encoded inside the
            // meta attribute.
            Assert.Contains("<meta name=\"description\" content=\"d17 &quot;text&quot;\" />", home);
            Assert.Contains("<p>c17 rights</p>", home);
            Assert.Contains("<p>c17 rights</p>", new Browser(_site).Get("PelsaVioSearch.aspx?Language=2"));
            Assert.Contains("<p>版权所有</p>", new Browser(_site).Get("PelsaVioSearch.aspx?Language=1"));
        }
    }
}
