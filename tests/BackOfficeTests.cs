/*
 * Drives the back office through Browser against the site of the shared SiteFixture. It covers
 * signing in with a user name, password and picture code, and the way every manage page leads to
 * the login and back. It also covers the desktop frame's language switch, cache clearing and
 * sign-out, and menus cut down by a role's page list. Each test starts a new Browser, while rows
 * inserted through the fixture's Sql stay in the database that the whole collection shares.
 */
using System.IO;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>
    /// xUnit builds the SiteFixture once for the Site collection and hands the same instance to
    /// every test class in it; tests of one collection don't run in parallel with each other.
    /// </summary>
    [Collection("Site")]
    public class BackOfficeTests
    {
        private readonly SiteFixture _site;

        public BackOfficeTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void ManagerSignsInAndSeesTheDesktop()
        {
            Browser browser = new Browser(_site);
            // SignIn returns the page it ends on, and a manager who signs in must land on
            // manage/Default.aspx, checked by the path of Browser.Address.
            string desktop = browser.SignIn("admin", "admin");
            Assert.EndsWith("/manage/Default.aspx", browser.Address.AbsolutePath);
            Assert.Contains("admin&nbsp;您好！", desktop);
            Assert.Contains("免费版授权", desktop);
            Assert.Contains("FREE-0000-0000", desktop);
            Assert.Contains("DomainNameLabel\">127.0.0.1<", desktop);
            Assert.Contains("LoginIP\">127.0.0.1<", desktop);
            // Only the first character is matched, since the login time and count vary from run to
            // run; the count is at least 1 after this sign-in.
            Assert.Matches("LoginTime\">[0-9]", desktop);
            Assert.Matches("LoginCount\">[1-9]", desktop);
        }

        [Fact]
        public void WrongPasswordOrPictureCodeIsRefused()
        {
            Browser browser = new Browser(_site);
            Assert.Contains("用户或密码错误！", browser.SignIn("admin", "wrong"));
            // The login page and then the code image are loaded, as a browser does, before a post
            // whose code abcd is not the one shown.
            browser.Get("manage/Login.aspx");
            browser.GetBytes("manage/Code.aspx");
            string page = browser.Click("LoginBt", "UserName", "admin", "Password", "admin", "Code", "abcd");
            Assert.EndsWith("/manage/Login.aspx", browser.Address.AbsolutePath);
            Assert.Contains("验证码错误", page);
        }

        [Fact]
        public void APictureCodeIsGoodForOneSignInOnly()
        {
            Browser browser = new Browser(_site);
            browser.Get("manage/Login.aspx");
            string code = PictureCode.Read(browser.GetBytes("manage/Code.aspx"));
            // The first post has the right code and a wrong password and is refused for the
            // password. The second reuses the same code with the right password and is refused for
            // the code, so any sign-in attempt spends a code, not only a successful one.
            Assert.Contains("用户或密码错误！", browser.Click("LoginBt", "UserName", "admin", "Password", "wrong", "Code", code));
            Assert.Contains("验证码错误", browser.Click("LoginBt", "UserName", "admin", "Password", "admin", "Code", code));
            Assert.EndsWith("/manage/Login.aspx", browser.Address.AbsolutePath);
        }

        [Fact]
        public void PageAskedForWithoutSignInLeadsToLoginAndBack()
        {
            Browser browser = new Browser(_site);
            // Walks every .aspx file in the site's manage folder, so a new back-office page is
            // covered without changing the test. Login.aspx and Code.aspx are skipped because they
            // must open without a sign-in.
            foreach (string page in Directory.GetFiles(Path.Combine(_site.Root, "manage"), "*.aspx"))
            {
                if (page.EndsWith("Login.aspx") || page.EndsWith("Code.aspx")) continue;
                browser.Get("manage/" + Path.GetFileName(page));
                Assert.EndsWith("/manage/Login.aspx", browser.Address.AbsolutePath);
            }
            // The query x=1 must survive the detour through the login: after signing in, the
            // browser is back on Default.aspx with it.
            browser.Get("manage/Default.aspx?x=1");
            Assert.EndsWith("/manage/Login.aspx", browser.Address.AbsolutePath);
            browser.SignIn("admin", "admin");
            Assert.Equal("/manage/Default.aspx?x=1", browser.Address.PathAndQuery);
        }

        [Fact]
        public void FrameSignsOutSwitchesLanguageAndClearsCache()
        {
            Browser browser = new Browser(_site);
            string desktop = browser.SignIn("admin", "admin");
            Assert.Contains("网站信息", desktop);
            Assert.Contains("English", desktop);
            // PostBack names the event target and argument, then pairs of form fields; here the
            // language list is set to 2, and the desktop then shows English.
            browser.PostBack("SiteLanguageList", "", "SiteLanguageList", "2");
            Assert.Matches("SiteLanguageStr\">English<", browser.Html);
            browser.PostBack("ClearCacheButton", "");
            Assert.Contains("成功", browser.Html);
            // Clearing the cache writes HTMLUpdateTime.txt, which is read back through the
            // fixture's DataFile and must then hold something.
            Assert.NotEqual("", _site.DataFile("HTMLUpdateTime.txt"));
            browser.PostBack("LoginOut", "");
            Assert.EndsWith("/manage/Login.aspx", browser.Address.AbsolutePath);
            // After sign-out, the desktop itself leads to the login page again, so the session no
            // longer counts as signed in.
            browser.Get("manage/Default.aspx");
            Assert.EndsWith("/manage/Login.aspx", browser.Address.AbsolutePath);
        }
    
        [Fact]
        public void MenusShowOnlyWhatTheRightsAllow()
        {
            // Inserts a role that is not admin, whose RoleList names three pages, each followed by
            // a comma, and a manager in that role. The manager's RoleId is written between commas,
            // as ,90,. The stored Password is the value that the sign-in with admin below must
            // match.
            _site.Sql("INSERT INTO managerRole (RoleId, Title, IsAdmin, RoleList, SiteLanguage) VALUES (90, 'menus', 0, 'A_SystemManage.aspx,B_SystemSet.aspx,C_Website.aspx,', 1);" +
                "INSERT INTO manager (ManagerName, Password, PenName, RoleId, LoginUrl, LoginCount, LoginIP, LastLoginIP) VALUES ('menus', '21232F297A57A5A743894A0E4A801FC3', 'm', ',90,', 'Default.aspx', 0, '', '');");
            Browser browser = new Browser(_site);
            string desktop = browser.SignIn("menus", "admin");
            // The RoleList entry C_Website.aspx shows as a link to Website.aspx, while
            // LogList.aspx and Manager.aspx, which the list doesn't name, don't appear at all.
            Assert.Contains("href=\"Website.aspx\"", desktop);
            Assert.DoesNotContain("LogList.aspx", desktop);
            Assert.DoesNotContain("Manager.aspx", desktop);
        }
    }
}
