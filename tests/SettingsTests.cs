/*
 * Covers the back-office settings pages. Each test signs in through a Browser, posts a form, and
 * checks what was stored in the XML files under App_Data or in the database through SiteFixture.
 * AdminInEnglish gives an admin session editing language 2, and Xml reads one node's text from a
 * data file. The rights test uses SiteFixture.Manager to get a session limited to one page. The
 * log and upload tests seed rows or bytes, then find them again through the site.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>Back office: site settings, own account, log and upload (issue 3).</summary>
    [Collection("Site")]
    public class SettingsTests
    {
        /// <summary>
        /// Shared site whose App_Data files and database these tests change in place.
        /// </summary>
        private readonly SiteFixture _site;

        public SettingsTests(SiteFixture site)
        {
            _site = site;
        }

        // Admin, editing language 2 (English), which has no settings in the shipped MenuConfig.xml and RegisterAgreement.xml.
        private Browser AdminInEnglish()
        {
            Browser b = new Browser(_site);
            b.SignIn("admin", "admin");
            // The language choice made by this postback carries through every later page this
            // Browser opens.
            b.PostBack("SiteLanguageList", "", "SiteLanguageList", "2");
            return b;
        }

        /// <summary>
        /// Parses the file again on each call, so it sees the latest save. It returns null when the
        /// XPath matches nothing, so a missing node fails an Assert.Equal instead of throwing.
        /// </summary>
        private string Xml(string file, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_site.DataFile(file));
            XmlNode node = doc.SelectSingleNode(xpath);
            return node == null ? null : node.InnerText;
        }

        [Fact]
        public void WebsiteInfoIsKeptForANewLanguage()
        {
            XmlDocument shipped = new XmlDocument();
            shipped.LoadXml(_site.DataFile("Website.xml"));
            // Language is matched as a number here, while MenuConfig.xml and RegisterAgreement.xml
            // are matched with a quoted '2'.
            XmlNode english = shipped.SelectSingleNode("/Doc/Info[Language=2]");
            english.ParentNode.RemoveChild(english);
            // Writing the file back without the language-2 Info means the settings page starts
            // with no entry for that language, and the save must create one.
            shipped.Save(Path.Combine(_site.Root, "App_Data", "Website.xml"));
            Browser b = AdminInEnglish();
            // With the entry gone, the form must not fall back to showing another language's name.
            Assert.DoesNotContain("value=\"Company Website\"", b.Get("manage/Website.aspx"));
            string page = b.Click("Save", "WebsiteName", "Example Ltd", "WebsiteTitle", "Company Website", "KeyWords", "k", "Description", "d", "CopyRight", "(c)");
            Assert.Contains("站点信息配置更新成功！", page);
            Assert.Equal("Example Ltd", Xml("Website.xml", "/Doc/Info[Language=2]/WebsiteName"));
            // Exactly two Info elements after the save: the untouched language-1 one and a single
            // new one, with no duplicate.
            Assert.Equal(2, Regex.Matches(_site.DataFile("Website.xml"), "<Info>").Count);
            Assert.Equal("企业网站", Xml("Website.xml", "/Doc/Info[Language=1]/WebsiteName"));
            Assert.Contains("value=\"Example Ltd\"", b.Get("manage/Website.aspx"));
        }

        [Fact]
        public void MenuConfigIsKeptPerLanguage()
        {
            Browser b = AdminInEnglish();
            // Language 2 has no MenuConfig yet, so the form shows defaults; 20 is one of them.
            Assert.Contains("value=\"20\"", b.Get("manage/MenuConfig.aspx"));
            Assert.Contains("栏目配置更新成功！", b.Click("Save", "MoneyUnit", "$", "PicRowNum", "5"));
            Assert.Equal("$", Xml("MenuConfig.xml", "/Doc/MenuConfig[Language='2']/MoneyUnit"));
            // ArticlePageSize was not posted, yet its default 20 is stored with the new language-2
            // entry.
            Assert.Equal("20", Xml("MenuConfig.xml", "/Doc/MenuConfig[Language='2']/ArticlePageSize"));
            Assert.Equal("￥", Xml("MenuConfig.xml", "/Doc/MenuConfig[Language='1']/MoneyUnit"));
            Assert.Contains("value=\"5\"", b.Get("manage/MenuConfig.aspx"));
            // The public cart for language 2 shows the total with the newly saved money unit.
            Assert.Contains("合计：$", new Browser(_site).Get("Cart.aspx?id=0&Language=2"));
        }

        [Fact]
        public void MemberAgreementTakesTheLanguagesMemberGroups()
        {
            // Sql returns the two selected ids separated by whitespace; after the split, id[0] is
            // Guests and id[1] is Members.
            string ids = _site.Sql("INSERT INTO memberRole (Title,SiteLanguage) VALUES ('Guests',2); SELECT last_insert_rowid();" +
                "INSERT INTO memberRole (Title,SiteLanguage) VALUES ('Members',2); SELECT last_insert_rowid();");
            string[] id = Regex.Split(ids, "\\s+");
            Browser b = AdminInEnglish();
            // The agreement page offers only the member groups of the language being edited, so
            // the new language-2 groups must appear.
            Assert.Contains(">Members</option>", b.Get("manage/MemberAgreement.aspx"));
            Assert.Contains("注册配置更新成功！", b.Click("Save", "AgreementContent", "<p>Be kind</p>", "GuestRoleIdList", id[0], "RegMemberRoleIdList", id[1]));
            Assert.Equal("<p>Be kind</p>", Xml("RegisterAgreement.xml", "/Doc/MemberAgreement[Language='2']/AgreementContent"));
            Assert.Equal(id[1], Xml("RegisterAgreement.xml", "/Doc/MemberAgreement[Language='2']/RegMemberRoleId"));
            // On reload the saved guest group is preselected in the list.
            Assert.Contains("selected=\"selected\" value=\"" + id[0] + "\">Guests", b.Get("manage/MemberAgreement.aspx"));
        }

        [Fact]
        public void OnlyTheManagersRightsEnableSaving()
        {
            // A manager whose group holds only the Website page's right. Save stays enabled there
            // and is disabled on every other settings page, and the agreement page's group list
            // comes out empty.
            Browser b = _site.Manager("rights3", "C_Website.aspx,");
            Assert.DoesNotMatch("name=\"[^\"]*Save\"[^>]*disabled", b.Get("manage/Website.aspx"));
            Assert.Matches("name=\"[^\"]*Save\"[^>]*disabled", b.Get("manage/MenuConfig.aspx"));
            Assert.Matches("GuestRoleIdList\"[^>]*>\\s*</select>", b.Get("manage/MemberAgreement.aspx"));
            Assert.Matches("name=\"[^\"]*Change\"[^>]*disabled", b.Get("manage/ChangeMyInformation.aspx"));
            Assert.Matches("name=\"[^\"]*DelBt\"[^>]*disabled", b.Get("manage/LogList.aspx"));
        }

        [Fact]
        public void ManagerChangesPasswordOnlyWithTheRightOldOne()
        {
            Browser b = _site.Manager("pen3", "C_ChangeMyInformation.aspx,");
            b.Get("manage/ChangeMyInformation.aspx");
            string refused = b.Click("Change", "PenName", "Other", "OldPassword", "wrong", "Password", "secret", "AffirmPassword", "secret");
            Assert.Contains("原密码错误", refused);
            // Sql joins columns with |; after the refused change, both the pen name and the stored
            // password are unchanged.
            Assert.Equal("pen3|21232F297A57A5A743894A0E4A801FC3", _site.Sql("SELECT PenName,Password FROM manager WHERE ManagerName='pen3'"));
            Assert.Contains("资料修改成功！", b.Click("Change", "PenName", "Writer", "OldPassword", "admin", "Password", "secret", "AffirmPassword", "secret"));
            Assert.Equal("Writer", _site.Sql("SELECT PenName FROM manager WHERE ManagerName='pen3'"));
            Browser again = new Browser(_site);
            // Signing in with the new password must land on manage/Default.aspx, which proves the
            // password was saved.
            again.SignIn("pen3", "secret");
            Assert.EndsWith("/manage/Default.aspx", again.Address.AbsolutePath);
        }

        // The full name of the delete button in the log row that shows the text.
        private static string DeleteButton(string html, string text)
        {
            // Lazily matches from the row text to the first later name attribute ending in DelBt,
            // so it finds that row's delete button as long as the button follows its text. It
            // returns an empty string when nothing matches.
            return Regex.Match(html, Regex.Escape(text) + "[\\s\\S]*?name=\"([^\"]*DelBt)\"").Groups[1].Value;
        }

        [Fact]
        public void LogListShowsSignInsAndDeletesOldEntries()
        {
            // One entry ten days old, plus ten entries one day old generated by the recursive CTE.
            // Together with the sign-in entries they push the list onto a second page, and the old
            // entry is not on page 1.
            _site.Sql("INSERT INTO log (ManagerName,Url,Info,AddTime,AddIp) VALUES ('admin','/x','old entry 3',datetime('now','localtime','-10 days'),'127.0.0.1');" +
                "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<10) INSERT INTO log (ManagerName,Url,Info,AddTime,AddIp) SELECT 'admin','/x','page entry 3',datetime('now','localtime','-1 days'),'127.0.0.1' FROM n;");
            Browser b = new Browser(_site);
            b.SignIn("admin", "admin");
            Assert.Contains("登录后台", b.Get("manage/LogList.aspx"));
            Assert.Contains("Page$2", b.Html);
            Assert.DoesNotContain("old entry 3", b.Html);
            string last = b.Html;
            // Walks the GridView pager by postback until the old entry is seen or there is no link
            // to the next page. The \b stops Page$2 from matching Page$20.
            for (int page = 2; !last.Contains("old entry 3") && Regex.IsMatch(last, "Page\\$" + page + "\\b"); page++)
                last = b.PostBack("LogList", "Page$" + page);
            // The entry is older than the 7-day limit, so the delete must succeed and remove the
            // row.
            Assert.Contains("日志删除成功！", b.Click(DeleteButton(last, "old entry 3")));
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM log WHERE Info='old entry 3'"));
        }

        [Fact]
        public void RecentLogEntriesAreKept()
        {
            // An entry stamped now, inside the 7-day window.
            _site.Sql("INSERT INTO log (ManagerName,Url,Info,AddTime,AddIp) VALUES ('admin','/x','new entry 3',datetime('now','localtime'),'127.0.0.1');");
            Browser b = new Browser(_site);
            b.SignIn("admin", "admin");
            string page = b.Click(DeleteButton(b.Get("manage/LogList.aspx"), "new entry 3"));
            // The delete is refused with the message naming the 7-day limit, and the row stays.
            Assert.Contains("只能删除 7 天前的日志", page);
            Assert.Equal("1", _site.Sql("SELECT count(*) FROM log WHERE Info='new entry 3'"));
        }

        [Fact]
        public void APictureIsUploadedToTheModulesFolder()
        {
            // These bytes must be written to disk exactly as sent.
            byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10 };
            Browser b = new Browser(_site);
            b.SignIn("admin", "admin");
            // Opening Default.aspx with MenuId=33 selects module 33, which sets the /UpLoad/33
            // folder; the type query then sets the PicSmall subfolder.
            b.Get("manage/Default.aspx?MenuId=33");
            b.Get("manage/UpLoad.aspx?type=PicSmall");
            // The upload page answers with a script call to UpLoadOk carrying the field name and
            // saved path. The capital .PNG comes back as a lowercase .png, and an empty match
            // means the upload failed.
            string path = Regex.Match(b.Upload("UploadBt", "PicUpLoad", "a.PNG", png), "UpLoadOk\\('PicSmall','(/UpLoad/33/PicSmall/[^']+\\.png)'\\)").Groups[1].Value;
            Assert.NotEqual("", path);
            Assert.Equal(png, File.ReadAllBytes(_site.Root + path));
        }

        [Fact]
        public void AFileOfAnotherTypeIsRefused()
        {
            Browser b = new Browser(_site);
            b.SignIn("admin", "admin");
            b.Get("manage/UpLoad.aspx?type=PicBig&thisPath=t3");
            string page = b.Upload("UploadBt", "PicUpLoad", "a.aspx", new byte[] { 60, 37 });
            Assert.Contains("图片格式错误", page);
            Assert.DoesNotContain("UpLoadOk('", page);
            Assert.False(Directory.Exists(Path.Combine(_site.Root, "UpLoad", "t3")));
        }
    }
}
