/*
 * Drives member registration, sign-in, profile editing and sign-out through a Browser against the
 * running site, then checks the member table with direct SQL through SiteFixture. Register loads
 * the registration page and reads the picture code in the same browser before submitting. The
 * tests compare page text, the JSON that WS_Member answers, and database rows. Most member names
 * are fixed literals, so each test keeps to its own names on the site the Site collection shares.
 */
using System;
using Xunit;

namespace PelsaVio.Tests
{
    [Collection("Site")]
    public class MemberTests
    {
        private readonly SiteFixture _site;

        public MemberTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// Fills every registration field and presses RegButton, returning the response page. A
        /// null code means the code read from Code.aspx is sent, and any other value is sent as
        /// typed, so a wrong code can be tested. The page and the code image are both fetched in
        /// the caller's browser.
        /// </summary>
        private string Register(Browser browser, string name, string password, string repeat, string code = null)
        {
            browser.Get("Register.aspx?Language=1");
            string read = PictureCode.Read(browser.GetBytes("web/Code.aspx"));
            return browser.Click("RegButton", "MainContent$MemberName", name, "MainContent$Password", password, "RepeatPassword", repeat, "FullName", "张三",
                "Email", "a@b.cn", "Tel", "123", "Address", "北京", "Code", code ?? read);
        }

        [Fact]
        public void VisitorRegistersAndSignsInAfterwards()
        {
            Browser browser = new Browser(_site);
            Assert.Contains("请遵守本站的会员注册协议", browser.Get("Register.aspx?Language=1"));
            Assert.Contains("注册成功", Register(browser, "member1", "secret1", "secret1"));
            // RoleId 2 is what a newly registered member must get.
            Assert.Equal("2", _site.Sql("SELECT RoleId FROM member WHERE MemberName='member1';"));
            // A second, fresh Browser shows that the credentials work on their own, not through
            // the registering browser's state.
            Browser other = new Browser(_site);
            Assert.Contains("true", other.Json("WS_Member.asmx/Login", "{\"memberName\":\"member1\",\"password\":\"secret1\"}"));
            Assert.Contains("member1", other.Json("WS_Member.asmx/Validate", "{}"));
            other.Json("WS_Member.asmx/Out", "{}");
            // After Out, Validate answers the JSON string "null" instead of a name, so the quotes
            // belong to the expected text.
            Assert.Contains("\"null\"", other.Json("WS_Member.asmx/Validate", "{}"));
        }

        [Fact]
        public void TakenNameWrongCodeAndUnequalPasswordsAreRefused()
        {
            // member2 is registered once here, so the repeat attempt on the next step meets the
            // taken-name check.
            Register(new Browser(_site), "member2", "secret2", "secret2");
            Assert.Contains("该用户名已被注册", Register(new Browser(_site), "member2", "secret2", "secret2"));
            // abcd replaces the real picture code.
            Assert.Contains("验证码错误", Register(new Browser(_site), "member3", "secret3", "secret3", "abcd"));
            Assert.Contains("两次输入的密码不一致", Register(new Browser(_site), "member4", "secret4", "other44"));
            // Only the first member2 row may exist, because each of the three refused attempts
            // must leave no row, so the count is 1.
            Assert.Equal("1", _site.Sql("SELECT count(*) FROM member WHERE MemberName IN ('member2','member3','member4');"));
        }

        [Fact]
        public void APictureCodeServesOneRegistration()
        {
            // Random names keep this test from colliding with rows left by other tests or runs.
            string first = "r" + Guid.NewGuid().ToString("N").Substring(0, 8), second = "r" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Browser browser = new Browser(_site);
            // The code is read once and reused for both submits, so the second registration must
            // be refused with the wrong-code message.
            string code = PictureCode.Read(browser.GetBytes("web/Code.aspx"));
            foreach (string name in new[] { first, second })
            {
                browser.Get("Register.aspx?Language=1");
                browser.Click("RegButton", "MainContent$MemberName", name, "MainContent$Password", "secret9", "RepeatPassword", "secret9", "FullName", "张三",
                    "Email", "a@b.cn", "Tel", "123", "Address", "北京", "Code", code);
            }
            Assert.Contains("验证码错误", browser.Html);
            // A count of 1 means the first name was registered and the second was not.
            Assert.Equal("1", _site.Sql("SELECT count(*) FROM member WHERE MemberName IN ('" + first + "','" + second + "');"));
        }

        [Fact]
        public void MemberChangesDetailsAndPassword()
        {
            Browser browser = new Browser(_site);
            Register(browser, "member5", "secret5", "secret5");
            browser.Get("MemberEdit.aspx?Language=1");
            Assert.Contains("member5", browser.Html);
            // Only FullName and the password are posted. Both changes are then checked, one in the
            // database and one through a fresh login.
            browser.Click("SaveButton", "FullName", "李四", "MainContent$Password", "newpass5");
            Assert.Contains("资料已保存", browser.Html);
            Assert.Equal("李四", _site.Sql("SELECT FullName FROM member WHERE MemberName='member5';"));
            Assert.Contains("true", new Browser(_site).Json("WS_Member.asmx/Login", "{\"memberName\":\"member5\",\"password\":\"newpass5\"}"));
            // Signing out through the page's OutLinkButton must clear the sign-in that Validate
            // reads in the same browser.
            browser.PostBack("OutLinkButton", "");
            Assert.Contains("\"null\"", browser.Json("WS_Member.asmx/Validate", "{}"));
        }

        [Fact]
        public void VisitorNotSignedInIsSentAwayAndBadNameIsRefused()
        {
            Browser browser = new Browser(_site);
            browser.Get("MemberEdit.aspx?Language=1");
            // A visitor who isn't signed in ends up on Index.aspx. Address holds the URL the
            // browser finally landed on.
            Assert.EndsWith("/Index.aspx", browser.Address.AbsolutePath);
            // The row is written straight to the database, bypassing registration, so the test
            // looks only at how Login treats a name containing an underscore.
            _site.Sql("INSERT INTO Member (MemberName,Password,RoleId,SiteLanguage) VALUES ('member_6','6FA59390F8AB99F68A106F057BAB1BA0',2,1);");
            Assert.Contains("false", browser.Json("WS_Member.asmx/Login", "{\"memberName\":\"member_6\",\"password\":\"member10\"}"));
        }
    }
}
