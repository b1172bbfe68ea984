/*
 * Checks the vote and cart boxes the public master renders on Index.aspx: the script reference,
 * the control ids the scripts are called with, and the JSON that WS_Vote and WS_GoodCountBox
 * answer. Rows are inserted straight into the database. One Browser carries the visitor's state
 * between page views and service calls.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>The vote box and the cart box of the public masters, and the web service calls their scripts make.</summary>
    [Collection("Site")]
    public class PublicBoxTests
    {
        private readonly SiteFixture _site;

        public PublicBoxTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void HomeVoteBoxSendsTheChoiceAndCountsItOnce()
        {
            // Three choices whose stored counts are 3, 5 and 0.
            string id = _site.Insert("INSERT INTO Vote (Title,VoteNum,Type,Locked,LabelStr,ValueStr,SiteLanguage) VALUES ('i18投票',3,1,0,'好|中|差','3|5|0',1)");
            Browser browser = new Browser(_site);
            string home = browser.Get("Index.aspx?Language=1");
            Assert.Contains("WS_Vote.asmx/js", home);
            Assert.Contains("<h2>i18投票</h2>", home);
            Assert.Equal(3, Regex.Matches(home, "<input type=\"checkbox\" name=\"ctl00_VoteModule1\" />").Count);
            Assert.Contains("onclick=\"VoteModule_Vote('ctl00_VoteModule1', '" + id + "')\"", home);
            // valueList 1|0|1 adds one to the first and third counts, so 3|5|0 becomes 4|5|1.
            Assert.Equal("{\"d\":[\"4\",\"5\",\"1\"]}", browser.Json("WS_Vote.asmx/Submit", "{\"voteId\":\"" + id + "\",\"valueList\":\"1|0|1\"}"));
            // A second submit from the same browser counts nothing again, and the first count
            // comes back with a + attached.
            Assert.Equal("{\"d\":[\"4+\",\"5\",\"1\"]}", browser.Json("WS_Vote.asmx/Submit", "{\"voteId\":\"" + id + "\",\"valueList\":\"1|0|1\"}"));
            Assert.DoesNotContain("i18投票", new Browser(_site).Get("Index.aspx?Language=2"));
        }

        [Fact]
        public void CartBoxShowsTheCartAndOpensIt()
        {
            // Both inserts go in one call so last_insert_rowid() ties the product to the new
            // class. Insert answers the product's id.
            string product = _site.Insert("INSERT INTO ProductClass (ClassName, FileName, MenuId, SiteLanguage) VALUES ('i18cart', 'i18cart', 0, 1);"
                + "INSERT INTO Product (ProductClassId, ProductName, ProductNumber, Price, AddTime, SiteLanguage) VALUES (last_insert_rowid(), 'i18goods', 'G1', 9.5, '2026-01-01 00:00:00', 1)");
            Browser browser = new Browser(_site);
            // Opening Cart.aspx with the product id puts it in this browser's cart. The id=0 link
            // later only shows the cart.
            browser.Get("Cart.aspx?id=" + product + "&Language=1");
            string home = browser.Get("Index.aspx?Language=1");
            Assert.Contains("WS_GoodCountBox.asmx/js", home);
            Assert.Contains("WS_GoodCountBox.GetCartInfo(", home);
            Assert.Contains("value=\"查看购物车\" onclick=\"location.href='/Cart.aspx?id=0&amp;Language=1'\"", home);
            // One item, and the 9.5 total formatted with the currency sign and two decimals.
            Assert.Equal("{\"d\":[\"1\",\"￥9.50\"]}", browser.Json("WS_GoodCountBox.asmx/GetCartInfo", "{}"));
            Assert.Contains("i18goods", browser.Get("Cart.aspx?id=0&Language=1"));
        }
    }
}
