using Xunit;

namespace PelsaVio.Tests
{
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
            string desktop = browser.SignIn("admin", "admin");
            Assert.EndsWith("/manage/Default.aspx", browser.Address.AbsolutePath);
            Assert.Contains("admin&nbsp;您好！", desktop);
            Assert.Contains("免费版授权", desktop);
            Assert.Contains("FREE-0000-0000", desktop);
        }
    }
}
