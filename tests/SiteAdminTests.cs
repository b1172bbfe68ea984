/*
 * Drives the back-office pages for menus, notices, custom tags, friend links and votes, and the
 * vote web service, against the one shared site. Each test clicks through a Browser, then checks
 * both the returned HTML and the database rows read back with SiteFixture.Sql. Every test creates
 * its own rows under a distinctive prefix (i4, i26, i28 plus a GUID part), so tests sharing the
 * same database never look at each other's data. Grid buttons are reached through InRow, which
 * yields the posted control name a real postback would use. The rights tests sign in as managers
 * holding few or no rights, then expect disabled buttons or the "您无此权限" refusal and unchanged
 * rows.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>Issue 4: menus, notices, custom tags, friend links, votes and the vote service.</summary>
    [Collection("Site")]
    public class SiteAdminTests
    {
        /// <summary>
        /// The single SiteFixture of the "Site" collection, so rows written here stay visible to
        /// every other test in that collection.
        /// </summary>
        private readonly SiteFixture _site;

        public SiteAdminTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>The posted name of control id in the first grid row holding text.</summary>
        private static string InRow(Browser b, string text, string id)
        {
            // Rows are cut out with a lazy, single-line match, so each Match spans exactly one
            // <tr>…</tr>; the id is placed into the pattern unescaped and must be a plain word.
            foreach (Match tr in Regex.Matches(b.Html, "<tr.*?</tr>", RegexOptions.Singleline))
            {
                Match m = Regex.Match(tr.Value, "name=\"([^\"]*\\$" + id + ")\"");
                // Both tests are needed: header rows and rows without the control are skipped.
                // Contains is a plain substring test, so text may also match inside an attribute,
                // such as value="i4news" in a row that is in edit mode.
                if (tr.Value.Contains(text) && m.Success) return m.Groups[1].Value;
            }
            // Failing with an XunitException makes the test report which control and row text were
            // missing.
            throw new Xunit.Sdk.XunitException(id + " not found in the row of " + text);
        }

        [Fact]
        public void MenuIsAddedWithItsModuleEditedAndDeleted()
        {
            Browser b = _site.Admin("Menu.aspx");
            // Click takes the button first and then name/value pairs; AttributerList "1" makes an
            // article module, which is why a matching ArticleClass row is checked next.
            b.Click("Add", "MenuName", "文章四", "FileName", "i4news", "AttributerList", "1", "OrderId", "-9");
            Assert.Contains("栏目添加成功！", b.Html);
            // The new menu's id is looked up by file name, module type 1 and language 1, and is
            // reused by every later query.
            string id = _site.Sql("SELECT MenuId FROM menu WHERE FileName='i4news' AND Attributer=1 AND SiteLanguage=1;");
            // Adding an article-type menu must also create a top-level class (ParentId 0) carrying
            // the same FileName.
            Assert.Equal("i4news", _site.Sql("SELECT FileName FROM ArticleClass WHERE ParentId=0 AND MenuId=" + id + ";"));
            Assert.Contains("Article.aspx?MenuId=" + id, b.Html);

            b.Click(InRow(b, "i4news", "EditBt"));
            // After EditBt the file name sits in a textbox, so the row is found by its value
            // attribute; UpdateBt is posted with that textbox's own name set to the new file name.
            b.Click(InRow(b, "value=\"i4news\"", "UpdateBt"), InRow(b, "value=\"i4news\"", "FileName"), "i4news2");
            Assert.Contains("栏目编辑成功！", b.Html);
            // Renaming the menu must carry the new file name over to its article class.
            Assert.Equal("i4news2", _site.Sql("SELECT FileName FROM ArticleClass WHERE MenuId=" + id + ";"));

            b.Click(InRow(b, "i4news2", "DelBt"));
            Assert.Contains("栏目删除成功！", b.Html);
            // Both counts are summed, so the result is "0" only if the menu and its class are both
            // gone.
            Assert.Equal("0", _site.Sql("SELECT (SELECT count(*) FROM menu WHERE MenuId=" + id + ")+(SELECT count(*) FROM ArticleClass WHERE MenuId=" + id + ");"));
        }

        [Fact]
        public void EachModuleTypeGetsItsOwnRowsAndDeleteRemovesThem()
        {
            Browser b = _site.Admin("Menu.aspx");
            // Each entry is the module type followed by the tables expected to gain one row for
            // the new menu; for example "3 ProductClass ProductConfig" expects 2 rows, and "0
            // SinglePage" ends up expecting 1.
            foreach (string module in new[] { "0 SinglePage", "2 PicClass", "3 ProductClass ProductConfig", "4 MessageConfig", "5 JobConfig" })
            {
                string[] type = module.Split(' ');
                // Starting from "SELECT 0" makes the appended "+(SELECT count(*) …)" terms a valid
                // sum, and it gives "0" when a type lists no tables.
                string file = "i4type" + type[0], count = "SELECT 0";
                b.Click("Add", "MenuName", file, "FileName", file, "AttributerList", type[0], "OrderId", "-9");
                string id = _site.Sql("SELECT MenuId FROM menu WHERE FileName='" + file + "';");
                for (int i = 1; i < type.Length; i++) count += "+(SELECT count(*) FROM " + type[i] + " WHERE MenuId=" + id + ")";
                // One row per listed table is expected, which is type.Length - 1.
                Assert.Equal((type.Length - 1).ToString(), _site.Sql(count + ";"));
                b.Click(InRow(b, file, "DelBt"));
                // After the delete, the same sum plus the menu row itself must be 0.
                Assert.Equal("0", _site.Sql(count + "+(SELECT count(*) FROM menu WHERE MenuId=" + id + ");"));
            }
        }

        [Fact]
        public void MenuFileNameMustBeWellFormedAndUnique()
        {
            // Two menus are written straight to the database, so the page's own checks decide
            // everything that follows.
            _site.Sql("INSERT INTO menu(MenuName,FileName,Attributer,OrderId,SiteLanguage) VALUES('甲','i4taken',0,-8,1),('乙','i4other',0,-8,1);");
            Browser b = _site.Admin("Menu.aspx");
            // A file name that is already taken must not be added.
            b.Click("Add", "MenuName", "重名", "FileName", "i4taken", "AttributerList", "0");
            Assert.DoesNotContain("栏目添加成功！", b.Html);
            // A hyphen makes the file name malformed, so it must be refused as well.
            b.Click("Add", "MenuName", "坏名", "FileName", "i4-bad", "AttributerList", "0");
            Assert.DoesNotContain("栏目添加成功！", b.Html);
            b.Click(InRow(b, "i4other", "EditBt"));
            // Renaming i4other to the taken name must be refused in edit mode too.
            b.Click(InRow(b, "value=\"i4other\"", "UpdateBt"), InRow(b, "value=\"i4other\"", "FileName"), "i4taken");
            Assert.DoesNotContain("栏目编辑成功！", b.Html);
            // sqlite3 prints each SELECT on its own line; joining them with "|" gives "1|1|0": one
            // i4taken, i4other still present, and no i4-bad row.
            Assert.Equal("1|1|0", _site.Sql("SELECT count(*) FROM menu WHERE FileName='i4taken';SELECT count(*) FROM menu WHERE FileName='i4other';SELECT count(*) FROM menu WHERE FileName='i4-bad';").Replace("\n", "|"));
        }

        [Fact]
        public void NoticeIsAddedSearchedPagedEditedAndDeleted()
        {
            // A recursive CTE inserts ten notices, i4page1 to i4page10, so the search below finds
            // eleven rows including the one added through the page.
            _site.Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<10) INSERT INTO Notice(Title,AddTime,SiteLanguage) SELECT 'i4page'||i,'2001-01-01',1 FROM n;");
            Browser b = _site.Admin("Notice.aspx");
            b.Click("Save", "NoticeTitle", "i4page公告", "NoticeContent", "<p>内容</p>");
            Assert.Contains("公告添加成功！", b.Html);
            // The content is stored exactly as posted, HTML tags included.
            Assert.Equal("<p>内容</p>", _site.Sql("SELECT NoticeContent FROM Notice WHERE Title='i4page公告';"));
            b.Click("Search", "NoticeTitleKey", "i4page");
            // Each row carries one EditBt, so counting names ending in $EditBt counts rows: the
            // first page shows 10 of the 11 matches.
            Assert.Equal(10, Regex.Matches(b.Html, "\\$EditBt\"").Count);
            // Posting the grid's Page$2 event argument moves to page two, which holds the eleventh
            // notice alone.
            b.PostBack("ctl00$MidContent$NoticeList", "Page$2");
            Assert.Equal(1, Regex.Matches(b.Html, "\\$EditBt\"").Count);
            b.Click("Search", "NoticeTitleKey", "i4page公告");
            b.Click(InRow(b, "i4page公告", "EditBt"));
            // The edit form shows the stored HTML encoded.
            Assert.Contains("&lt;p&gt;内容&lt;/p&gt;", b.Html);
            b.Click("Save", "NoticeTitle", "i4page公告改", "AddTime", "2020-02-03 04:05:06");
            Assert.Contains("公告更新成功！", b.Html);
            // AddTime is stored as the exact text that was posted.
            Assert.Equal("2020-02-03 04:05:06", _site.Sql("SELECT AddTime FROM Notice WHERE Title='i4page公告改';"));
            b.Click(InRow(b, "i4page公告改", "DelBt"));
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM Notice WHERE Title='i4page公告改';"));
        }

        [Fact]
        public void CustomTagIsAddedEditedSearchedAndDeleted()
        {
            Browser b = _site.Admin("CustomTag.aspx");
            b.Click("Save", "CustomTagName", "i4tag", "CustomTagContent", "<b>x</b>", "CustomTagRemark", "备注");
            Assert.Contains("自定义标签添加成功！", b.Html);
            b.Click(InRow(b, "i4tag", "EditBt"));
            // In edit mode Save renames the tag and replaces its content; CustomTagRemark is not
            // posted.
            b.Click("Save", "CustomTagName", "i4tag2", "CustomTagContent", "<b>y</b>");
            // A single row matching 'i4tag%' shows the edit updated the tag rather than adding
            // one, and that the remark was kept; sqlite3 separates the columns with "|".
            Assert.Equal("i4tag2|<b>y</b>|备注", _site.Sql("SELECT CustomTagName,CustomTagContent,CustomTagRemark FROM CustomTag WHERE CustomTagName LIKE 'i4tag%';"));
            b.Click("Search", "CustomTagNameKey", "i4tag2");
            b.Click(InRow(b, "i4tag2", "DelBt"));
            Assert.Contains("自定义标签删除成功！", b.Html);
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM CustomTag WHERE CustomTagName LIKE 'i4tag%';"));
        }

        [Fact]
        public void FriendLinksOfTextAndLogoAreAddedEditedAndDeleted()
        {
            Browser b = _site.Admin("FriendLink.aspx");
            // An empty title must not be saved.
            b.Click("Save", "TypeList", "false", "FriendLinkTitle", "", "Url", "http://i4.none/");
            Assert.DoesNotContain("友情链接添加成功！", b.Html);
            b.Click("Save", "TypeList", "false", "FriendLinkTitle", "i4文字", "Url", "http://i4.text/");
            // TypeList "true" makes a logo link, which also posts the logo path.
            b.Click("Save", "TypeList", "true", "FriendLinkTitle", "i4图片", "Url", "http://i4.logo/", "PicLogo", "/UpLoad/FriendLink/i4.jpg");
            Assert.Contains("友情链接添加成功！", b.Html);
            b.Click(InRow(b, "i4图片", "EditBt"));
            // Posting "无" as PicLogo leaves the stored logo path as it was, as the expected row
            // below shows.
            b.Click("Save", "FriendLinkTitle", "i4图片2", "PicLogo", "无");
            // Rows come in insert order: the text link with Type 0 and an empty LogoPath, then the
            // renamed logo link with Type 1 and its original path, one row per line.
            Assert.Equal("i4文字|0|http://i4.text/|\ni4图片2|1|http://i4.logo/|/UpLoad/FriendLink/i4.jpg",
                _site.Sql("SELECT Title,Type,Url,LogoPath FROM FriendLink WHERE Url LIKE 'http://i4.%' ORDER BY FriendLinkId;"));
            b.Click(InRow(b, "i4图片2", "DelBt"));
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM FriendLink WHERE Title='i4图片2';"));
        }

        [Fact]
        public void VoteIsAddedEditedAndDeleted()
        {
            Browser b = _site.Admin("Vote.aspx");
            // Options and counts are posted one per line; the trailing CRLF after the last label
            // does not add an empty option.
            b.Click("Save", "VoteTitle", "i4投票", "TypeList", "false", "LockedList", "false", "LabelStr", "好\r\n中\r\n差\r\n", "ValueStr", "1\r\n2\r\n3");
            Assert.Contains("投票添加成功！", b.Html);
            b.Click(InRow(b, "i4投票", "EditBt"));
            // Two options with three counts is accepted, unlike fewer counts than options.
            b.Click("Save", "TypeList", "true", "LabelStr", "好\r\n差", "ValueStr", "7\r\n8\r\n9");
            Assert.Contains("投票更新成功！", b.Html);
            // The expected text decodes as VoteNum 2, Type 1, Locked 0, LabelStr "好|差" and
            // ValueStr "7|8": lines are stored joined with "|", and the extra count is dropped.
            Assert.Equal("2|1|0|好|差|7|8", _site.Sql("SELECT VoteNum,Type,Locked,LabelStr,ValueStr FROM Vote WHERE Title='i4投票';"));
            b.Click(InRow(b, "i4投票", "DelBt"));
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM Vote WHERE Title='i4投票';"));
        }

        [Fact]
        public void AVoteWithFewerCountsThanOptionsIsRefusedOnAddAndEdit()
        {
            // A GUID part keeps the title unique between runs on the same database.
            string title = "i28" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            // A refusal is a normal 200 page whose ValueStrValidator span shows the message;
            // "none" in the span would mean the validator is hidden with display:none.
            System.Action<Browser> refused = b =>
            {
                Assert.Equal(HttpStatusCode.OK, b.Status);
                string validator = Regex.Match(b.Html, "<span[^>]*ValueStrValidator\"[^>]*>票数的行数须与选项相同").Value;
                Assert.NotEqual("", validator);
                Assert.DoesNotContain("none", validator);
            };
            Browser admin = _site.Admin("Vote.aspx");
            admin.Click("Save", "VoteTitle", title, "TypeList", "false", "LockedList", "false", "LabelStr", "好\r\n中\r\n差", "ValueStr", "1\r\n2");
            refused(admin);
            // Nothing is written for the refused add.
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM Vote WHERE Title='" + title + "';"));

            // A one-option vote is inserted directly so it can be edited into a mismatched state.
            _site.Sql("INSERT INTO Vote (Title,VoteNum,Type,Locked,LabelStr,ValueStr,SiteLanguage) VALUES ('" + title + "',1,0,0,'好','4',1);");
            // The list is reloaded so the directly inserted vote appears in the grid.
            admin.Get("manage/Vote.aspx");
            admin.Click(InRow(admin, title, "EditBt"));
            admin.Click("Save", "LabelStr", "好\r\n差", "ValueStr", "5");
            refused(admin);
            // The refused edit leaves the original option and count untouched.
            Assert.Equal("好|4", _site.Sql("SELECT LabelStr,ValueStr FROM Vote WHERE Title='" + title + "';"));
        }

        private string Vote(HttpClient c, string method, string json)
        {
            // Posts JSON to the ASMX method and blocks on the result; the raw body is returned,
            // with the method's value wrapped in "d" as ASP.NET script services do.
            return c.PostAsync(_site.Url("WS_Vote.asmx/" + method), new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

        private string NewVote(string counts)
        {
            // last_insert_rowid is read in the same sqlite3 session as the insert, which it needs
            // because the id is kept per connection; each vote has three options.
            return _site.Sql("INSERT INTO Vote(Title,LabelStr,ValueStr,SiteLanguage) VALUES('i4ws','a|b|c','" + counts + "',1);SELECT last_insert_rowid();");
        }

        [Fact]
        public void VisitorVotesAndReadsTheCounts()
        {
            string id = NewVote("3|5|0");
            // The cookie container keeps the session cookie between calls, which lets the service
            // recognise the same visitor.
            HttpClient c = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            // A valueList of 1|0|1 adds one to options one and three: 3|5|0 becomes 4,5,1,
            // returned as strings.
            Assert.Equal("{\"d\":[\"4\",\"5\",\"1\"]}", Vote(c, "Submit", "{\"voteId\":\"" + id + "\",\"valueList\":\"1|0|1\"}"));
            Assert.Equal("{\"d\":[\"4\",\"5\",\"1\"]}", Vote(c, "VoteValueList", "{\"voteId\":\"" + id + "\"}"));
        }

        [Fact]
        public void RepeatVoteInTheSameSessionChangesNothing()
        {
            string id = NewVote("0|0|0");
            HttpClient c = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            Vote(c, "Submit", "{\"voteId\":\"" + id + "\",\"valueList\":\"1|0|0\"}");
            // The second Submit in the same session changes nothing; the option this session chose
            // comes back marked "1+".
            Assert.Equal("{\"d\":[\"1+\",\"0\",\"0\"]}", Vote(c, "Submit", "{\"voteId\":\"" + id + "\",\"valueList\":\"1|1|1\"}"));
            Assert.Equal("1|0|0", _site.Sql("SELECT ValueStr FROM Vote WHERE VoteId=" + id + ";"));
        }

        [Fact]
        public void ChoicesBeyondTheOptionsAreIgnored()
        {
            string id = NewVote("0|0|0");
            HttpClient c = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            // The expected 0,1,1 matches dropping the empty items and using only the first three
            // of 0,1,1,1,1; the rest are ignored.
            Assert.Equal("{\"d\":[\"0\",\"1\",\"1\"]}", Vote(c, "Submit", "{\"voteId\":\"" + id + "\",\"valueList\":\"|0|1|1|1|1|\"}"));
        }

        [Fact]
        public void ManagerWithoutTheRightsCannotAddEditOrDelete()
        {
            // The group holds only D_Notice.aspx_b, the manager's RoleId wraps the group id in
            // commas, and the notice gives the Notice grid a row to render buttons for.
            _site.Sql("INSERT INTO managerRole(Title,RoleList,IsAdmin) VALUES('i4limited','D_Notice.aspx_b',0);" +
                "INSERT INTO manager(ManagerName,Password,RoleId) VALUES('i4limited','21232F297A57A5A743894A0E4A801FC3',','||last_insert_rowid()||',');" +
                "INSERT INTO Notice(Title,SiteLanguage) VALUES('i4limited',1);");
            Browser b = new Browser(_site);
            b.SignIn("i4limited", "admin");
            // Each entry is "page|button"; the add or save button must be rendered disabled.
            foreach (string page in new[] { "Menu.aspx|Add", "Notice.aspx|Save", "CustomTag.aspx|Save", "FriendLink.aspx|Save", "Vote.aspx|Save" })
            {
                b.Get("manage/" + page.Split('|')[0]);
                Assert.Matches("name=\"[^\"]*\\$" + page.Split('|')[1] + "\"[^>]*disabled", b.Html);
            }
            b.Get("manage/Notice.aspx");
            // With only D_Notice.aspx_b, the delete button stays disabled while the edit button is
            // enabled.
            Assert.Matches("\\$DelBt\"[^>]*disabled", b.Html);
            Assert.DoesNotMatch("\\$EditBt\"[^>]*disabled", b.Html);
        }

        [Fact]
        public void PostedRowsAndSavesNeedTheRights()
        {
            string n = "i26" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO Notice(Title,AddTime,SiteLanguage) VALUES('" + n + "','2001-01-01',1);");
            // A template directory with the test's name gives Template.aspx a row to try deleting.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_site.Root, "App_Data", "Template", n));
            // An empty rights string makes a group with no rights at all.
            Browser b = _site.Manager(n, "");
            b.Get("manage/Notice.aspx");
            b.Click("Search", "NoticeTitleKey", n);
            // The disabled button is still posted by name, so the server side must refuse it on
            // its own.
            Assert.Contains("您无此权限", b.Click(InRow(b, n, "DelBt")));
            Assert.Contains("您无此权限", b.Click("Save", "NoticeTitle", n + "a", "NoticeContent", "x"));
            b.Click(InRow(b, n, "EditBt"));
            Assert.Contains("您无此权限", b.Click("Save", "NoticeTitle", n + "b"));
            // Exactly one notice remains under the prefix, with its title unchanged by either
            // save.
            Assert.Equal("1|" + n, _site.Sql("SELECT count(*),max(Title) FROM Notice WHERE Title LIKE '" + n + "%';"));
            b.Get("manage/Template.aspx");
            Assert.Contains("您无此权限", b.Click(InRow(b, n, "DelBt")));
            // The refused delete leaves the template directory on disk.
            Assert.True(System.IO.Directory.Exists(System.IO.Path.Combine(_site.Root, "App_Data", "Template", n)));
        }

        [Fact]
        public void PostedMenuVoteAndLogChangesNeedTheRights()
        {
            string n = "i26" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            // The menu, vote and log entry share the test's unique name; the log entry is dated
            // ten days back.
            _site.Sql("INSERT INTO menu(MenuName,FileName,OrderId,SiteLanguage) VALUES('" + n + "','" + n + "',-99,1);" +
                "INSERT INTO Vote(Title,LabelStr,ValueStr,SiteLanguage) VALUES('" + n + "','a','1',1);" +
                "INSERT INTO log(Info,AddTime) VALUES('" + n + "',datetime('now','localtime','-10 days'));");
            // The manager name swaps the first letter, so it differs from the rows under test.
            Browser b = _site.Manager("m" + n.Substring(1), "");
            b.Get("manage/Menu.aspx");
            Assert.Contains("您无此权限", b.Click("Add", "MenuName", n, "FileName", n + "a", "AttributerList", "0", "OrderId", "-9"));
            b.Click(InRow(b, n, "EditBt"));
            string edited = "value=\"" + n + "\"";
            // In edit mode the row is found through its textbox value, as in the menu edit test.
            Assert.Contains("您无此权限", b.Click(InRow(b, edited, "UpdateBt"), InRow(b, edited, "FileName"), n + "b"));
            b.Get("manage/Menu.aspx");
            Assert.Contains("您无此权限", b.Click(InRow(b, n, "DelBt")));
            // One menu remains, still under its original file name.
            Assert.Equal("1|" + n, _site.Sql("SELECT count(*),max(FileName) FROM menu WHERE MenuName LIKE '" + n + "%';"));
            b.Get("manage/Vote.aspx");
            Assert.Contains("您无此权限", b.Click("Save", "VoteTitle", n + "a", "TypeList", "false", "LockedList", "false", "LabelStr", "a", "ValueStr", "1"));
            b.Click(InRow(b, n, "EditBt"));
            Assert.Contains("您无此权限", b.Click("Save", "VoteTitle", n + "b"));
            Assert.Contains("您无此权限", b.Click(InRow(b, n, "DelBt")));
            Assert.Equal("1|" + n, _site.Sql("SELECT count(*),max(Title) FROM Vote WHERE Title LIKE '" + n + "%';"));
            b.Get("manage/LogList.aspx");
            // Log pages are posted one after another until the entry appears, stopping at page 98.
            for (int page = 2; !b.Html.Contains(n) && page < 99; page++) b.PostBack("LogList", "Page$" + page);
            Assert.Contains("您无此权限", b.Click(InRow(b, n, "DelBt")));
            // The refused delete leaves the log entry in place.
            Assert.Equal("1", _site.Sql("SELECT count(*) FROM log WHERE Info='" + n + "';"));
        }
    }
}
