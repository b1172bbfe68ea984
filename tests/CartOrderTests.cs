/*
 * Walks the shop from the front: a visitor's cart per language, a member's order with delivery and
 * payment, the member's order pages with their state buttons, and the guards that keep a member to
 * his own orders. Each test makes its own products, deliveries and payments through the fixture's
 * Sql. Members are signed in through the WS_Member web service. Totals are checked as text, so the
 * cases trace the prices 9.5 and 3 and the delivery money through to the displayed sums.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    [Collection("Site")]
    public class CartOrderTests
    {
        private readonly SiteFixture _site;

        public CartOrderTests(SiteFixture site)
        {
            _site = site;
        }

        // A product class with two products (9.5 and 3), one delivery (10) and one payment; gives the product ids.
        private string[] Products(string name)
        {
            // Product B takes its class id from product A, because after the first product insert
            // last_insert_rowid holds that product's id. The LIKE pattern's _ matches exactly one
            // character, so only nameA and nameB are joined. The tests then treat ids[0] as the
            // 9.5 product and ids[1] as the 3 one.
            string ids = _site.Sql(string.Format(
                "INSERT INTO ProductClass (ClassName, FileName, MenuId, SiteLanguage) VALUES ('{0}', '{0}', 0, 1);" +
                "INSERT INTO Product (ProductClassId, ProductName, ProductNumber, Price, AddTime, SiteLanguage) VALUES (last_insert_rowid(), '{0}A', 'A1', 9.5, '2026-01-01 00:00:00', 1);" +
                "INSERT INTO Product (ProductClassId, ProductName, ProductNumber, Price, AddTime, SiteLanguage) SELECT ProductClassId, '{0}B', 'B1', 3, '2026-01-02 00:00:00', 1 FROM Product WHERE ProductName='{0}A';" +
                "SELECT group_concat(ProductId) FROM Product WHERE ProductName LIKE '{0}_';", name));
            return ids.Split(',');
        }

        private Browser Member(string name, Browser browser = null)
        {
            // Inserts a member with role 2 and the Password value that the web-service sign-in
            // with admin must match, then posts JSON to WS_Member.asmx/Login, whose reply must
            // contain true.
            _site.Sql(string.Format("INSERT INTO member (MemberName, Password, FullName, Email, Tel, Address, RoleId, SiteLanguage) VALUES ('{0}', '21232F297A57A5A743894A0E4A801FC3', '王五', 'w@x.cn', '555', '上海', 2, 1);", name));
            // Passing an existing browser signs that same browser in, so a cart filled as a
            // visitor is still there after sign-in, as VisitorSignsInThroughTheOrderPagesBox
            // checks.
            browser = browser ?? new Browser(_site);
            Assert.Contains("true", browser.Json("WS_Member.asmx/Login", "{\"memberName\":\"" + name + "\",\"password\":\"admin\"}"));
            return browser;
        }

        [Fact]
        public void VisitorFillsChangesAndEmptiesTheCart()
        {
            string[] ids = Products("cart1");
            Browser browser = new Browser(_site);
            // Opening Cart.aspx with an id adds that product: 9.50 for A, then 9.50 + 3 = 12.50
            // once B is in.
            Assert.Contains("合计：￥9.50", browser.Get("Cart.aspx?id=" + ids[0] + "&Language=1"));
            Assert.Contains("合计：￥12.50", browser.Get("Cart.aspx?id=" + ids[1] + "&Language=1"));
            // Captures the name of the first quantity box that still reads 1. The total after the
            // update shows it belongs to B's row, since 9.50 + 3 × 3 = 18.50. The row's UpdateBt
            // and DelBt share the same name prefix, hence the Replace.
            string quantity = Regex.Match(browser.Html, "value=\"1\" name=\"([^\"]+GoodsNum)\"").Groups[1].Value;
            browser.Click(quantity.Replace("GoodsNum", "UpdateBt"), quantity, "3");
            Assert.Contains("合计：￥18.50", browser.Html);
            // GetCartInfo answers with the item count and the total: 1 + 3 = 4 items for ￥18.50.
            Assert.Contains("[\"4\",\"￥18.50\"]", browser.Json("WS_GoodCountBox.asmx/GetCartInfo", "{}"));
            // id=0 reloads the cart without adding a product, so the delete posts from a current
            // cart page.
            browser.Get("Cart.aspx?id=0&Language=1");
            browser.Click(quantity.Replace("GoodsNum", "DelBt"));
            Assert.DoesNotContain("cart1B", browser.Html);
            browser.Click("ClearButton");
            Assert.Contains("购物车中没有商品", browser.Html);
        }

        [Fact]
        public void EachLanguageHasItsOwnCart()
        {
            string[] ids = Products("cart2");
            Browser browser = new Browser(_site);
            browser.Get("Cart.aspx?id=" + ids[0] + "&Language=1");
            // Language 2 shows an empty cart although the cart of language 1 holds A.
            browser.Get("Cart.aspx?id=0&Language=2");
            Assert.Contains("购物车中没有商品", browser.Html);
            // GetCartInfo reports on the cart of the language last opened: 0 items right after
            // language 2, and 1 after going back to language 1.
            Assert.Contains("[\"0\",", browser.Json("WS_GoodCountBox.asmx/GetCartInfo", "{}"));
            browser.Get("Cart.aspx?id=0&Language=1");
            Assert.Contains("[\"1\",", browser.Json("WS_GoodCountBox.asmx/GetCartInfo", "{}"));
        }

        [Fact]
        public void MemberOrdersTheCartWithDeliveryAndMovesItsStateOn()
        {
            string[] ids = Products("cart3");
            _site.Sql("INSERT INTO Delivery (DeliveryName, DeliveryMoney, SiteLanguage, IsDel) VALUES ('快递', 10, 1, 0); INSERT INTO Payment (PaymentName, SiteLanguage, IsDel) VALUES ('货到付款', 1, 0);");
            // The order form's Delivery value is the delivery id and its money joined by |, such
            // as 7|10; here the SQL builds it from the new row.
            string delivery = _site.Sql("SELECT max(DeliveryId) || '|10' FROM Delivery;"), payment = _site.Sql("SELECT max(PaymentId) FROM Payment;");
            Browser browser = Member("buyer1");
            browser.Get("Cart.aspx?id=" + ids[0] + "&Language=1");
            browser.Get("Cart.aspx?id=" + ids[1] + "&Language=1");
            // A signed-in member's order page is filled with his details, hence his full name.
            Assert.Contains("王五", browser.Get("Order.aspx?Language=1"));
            // Choosing the delivery posts back first, and the page then totals 9.50 + 3 + 10 =
            // 22.50.
            browser.PostBack("DeliverySubmitButton", "", "Delivery", delivery);
            Assert.Contains("￥22.50", browser.Html);
            browser.Click("SubmitButton", "Delivery", delivery, "Payment", payment);
            Assert.Contains("订单已提交", browser.Html);
            // The stored order has that total and one goods row per product. Submitting it empties
            // the cart, as the item count of 0 below shows.
            Assert.Equal("22.50|2", _site.Sql("SELECT TotalPrices || '|' || (SELECT count(*) FROM goods g WHERE g.OrderNum=o.OrderNum) FROM orderTable o WHERE MemberId=(SELECT MemberId FROM member WHERE MemberName='buyer1');"));
            Assert.Contains("[\"0\",", browser.Json("WS_GoodCountBox.asmx/GetCartInfo", "{}"));
            string num = _site.Sql("SELECT OrderNum FROM orderTable WHERE MemberId=(SELECT MemberId FROM member WHERE MemberName='buyer1');");
            Browser admin = new Browser(_site);
            admin.SignIn("admin", "admin");
            admin.Get("manage/OrderList.aspx");
            // The same order is found by its number in the back office's order search, showing
            // 22.50 there.
            Assert.Contains("<td>22.50</td>", admin.Click("SearchBt", "OrderNumKey", num));

            // A new order shows as unconfirmed and unpaid, and its detail link gives the OrderId
            // used below.
            Assert.Contains("未确认[未付款]", browser.Get("MemberOrder.aspx?Language=1"));
            string id = Regex.Match(browser.Html, "MemberOrderDetail.aspx\\?id=(\\d+)").Groups[1].Value;
            browser.Get("MemberOrderDetail.aspx?id=" + id + "&Language=1");
            Assert.Contains("cart3A", browser.Html);
            Assert.Contains("￥22.50", browser.Html);
            // The detail lists the delivery money of 10.00 apart from the 22.50 total.
            Assert.Contains("￥10.00</span>", browser.Html);
            browser.Click("ControlButton1");
            Assert.Contains("已确认付款", browser.Html);
            // BargainorState is set to 2 directly in the database, so that ControlButton2 on the
            // reloaded detail page then moves PurchaserState to 2.
            _site.Sql("UPDATE orderTable SET BargainorState=2 WHERE OrderId=" + id + ";");
            browser.Get("MemberOrderDetail.aspx?id=" + id + "&Language=1");
            browser.Click("ControlButton2");
            Assert.Equal("2", _site.Sql("SELECT PurchaserState FROM orderTable WHERE OrderId=" + id + ";"));
        }

        [Fact]
        public void TheTypedConsigneeIsStoredAndAnEmptiedNameRefused()
        {
            string[] ids = Products("cart4");
            _site.Sql("INSERT INTO Delivery (DeliveryName, DeliveryMoney, SiteLanguage, IsDel) VALUES ('平邮', 5, 1, 0); INSERT INTO Payment (PaymentName, SiteLanguage, IsDel) VALUES ('汇款', 1, 0);");
            string delivery = _site.Sql("SELECT max(DeliveryId) || '|5' FROM Delivery;"), payment = _site.Sql("SELECT max(PaymentId) FROM Payment;");
            Browser browser = Member("buyer4");
            browser.Get("Cart.aspx?id=" + ids[0] + "&Language=1");
            browser.Get("Order.aspx?Language=1");
            browser.PostBack("DeliverySubmitButton", "", "Delivery", delivery);
            // An empty ConsigneeName is posted to clear the name that the form fills in from the
            // member, and the order must not go through.
            browser.Click("SubmitButton", "Delivery", delivery, "Payment", payment, "ConsigneeName", "");
            Assert.DoesNotContain("订单已提交", browser.Html);
            // A consignee typed over the member's own details is what the order keeps, not the
            // member's name 王五.
            browser.Click("SubmitButton", "Delivery", delivery, "Payment", payment, "ConsigneeName", "赵六", "ConsigneeEmail", "z@x.cn", "ConsigneeTel", "666", "ConsigneeAddress", "北京");
            Assert.Contains("订单已提交", browser.Html);
            // Sql gives several selected columns joined by |.
            Assert.Equal("赵六|z@x.cn|666|北京", _site.Sql("SELECT ConsigneeName, ConsigneeEmail, ConsigneeTel, ConsigneeAddress FROM orderTable WHERE MemberId=(SELECT MemberId FROM member WHERE MemberName='buyer4');"));
        }

        [Fact]
        public void VisitorSignsInThroughTheOrderPagesBox()
        {
            string[] ids = Products("cart9");
            Browser browser = new Browser(_site);
            browser.Get("Cart.aspx?id=" + ids[0] + "&Language=1");
            string page = browser.Get("Order.aspx?Language=1");
            // A visitor's order page carries the member login box, whose button calls
            // MemberLogin_Login with the box's field ids, and script that calls WS_Member.Login.
            Assert.Contains("onclick=\"MemberLogin_Login(&#39;MemberLogin1_MemberName&#39;", page);
            Assert.Contains("WS_Member.Login(", page);
            // Follows the page's script tag for the WS_Member proxy, to check that the script it
            // loads defines the WS_Member class.
            string proxy = Regex.Match(page, "src=\"(WS_Member\\.asmx/js\\w*)\"").Groups[1].Value;
            Assert.Contains("WS_Member.registerClass", browser.Get(proxy));
            // An unknown member is refused with false.
            Assert.Contains("false", browser.Json("WS_Member.asmx/Login", "{\"memberName\":\"nobody9\",\"password\":\"x\"}"));
            // Signing in within the visitor's browser keeps its cart: the order page now lists
            // cart9A and the member's name.
            Member("buyer9", browser);
            Assert.Contains("cart9A", browser.Get("Order.aspx?Language=1"));
            Assert.Contains("王五", browser.Html);
        }

        [Fact]
        public void CartOpensWithoutAProductId()
        {
            // Cart.aspx without an id parameter still opens, with an empty cart.
            Assert.Contains("购物车中没有商品", new Browser(_site).Get("Cart.aspx?Language=1"));
        }

        [Fact]
        public void DeliveryCostIsTheStoredOne()
        {
            string[] ids = Products("cart27");
            _site.Sql("INSERT INTO Delivery (DeliveryName, DeliveryMoney, SiteLanguage, IsDel) VALUES ('空运', 10, 1, 0); INSERT INTO Payment (PaymentName, SiteLanguage, IsDel) VALUES ('转账', 1, 0);");
            string delivery = _site.Sql("SELECT max(DeliveryId) FROM Delivery;"), payment = _site.Sql("SELECT max(PaymentId) FROM Payment;");
            // A fresh member name, so that the final SELECT by name finds only this order.
            string name = "b" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Browser browser = Member(name);
            browser.Get("Cart.aspx?id=" + ids[0] + "&Language=1");
            browser.Get("Cart.aspx?id=" + ids[1] + "&Language=1");
            browser.Get("Order.aspx?Language=1");
            // Whatever money the Delivery value carries, 1 here or 10 with OldDeliveryMoney 0
            // below, the total stays 9.50 + 3 + 10 = 22.50. The order page prices the delivery by
            // its stored money, and so does the saved order.
            browser.PostBack("DeliverySubmitButton", "", "Delivery", delivery + "|1");
            Assert.Contains("￥22.50", browser.Html);
            browser.PostBack("DeliverySubmitButton", "", "Delivery", delivery + "|10", "OldDeliveryMoney", "0");
            Assert.Contains("￥22.50", browser.Html);
            browser.Click("SubmitButton", "Delivery", delivery + "|10", "Payment", payment);
            Assert.Equal("22.50", _site.Sql("SELECT TotalPrices FROM orderTable WHERE MemberId=(SELECT MemberId FROM member WHERE MemberName='" + name + "');"));
        }

        [Fact]
        public void MemberSeesAndChangesOnlyHisOwnOrders()
        {
            // Two fresh members: owner is inserted straight into the database and never signs in,
            // while other signs in and owns the second order.
            string owner = "o" + Guid.NewGuid().ToString("N").Substring(0, 8), other = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO member (MemberName, FullName, RoleId, SiteLanguage) VALUES ('" + owner + "', '孙七', 2, 1);");
            Browser browser = Member(other);
            // num from the clock's ticks keeps order numbers apart. The statement makes an order
            // for the named member with one goods row and returns its OrderId. The second order's
            // consignee holds markup, to check that the detail page encodes it.
            string num = DateTime.Now.Ticks.ToString(), sql = "INSERT INTO orderTable (OrderNum, MemberId, ConsigneeName, TotalPrices, SiteLanguage) SELECT '{0}', MemberId, '{1}', '5.00', 1 FROM member WHERE MemberName='{2}'; INSERT INTO goods (OrderNum, ProductId) VALUES ('{0}', " + Products("own27")[0] + "); SELECT OrderId FROM orderTable WHERE OrderNum='{0}';";
            string theirs = _site.Sql(string.Format(sql, num, "孙七", owner)), mine = _site.Sql(string.Format(sql, num + "1", "周<i>八", other));
            // Another member's order id in the URL must not show that order.
            Assert.DoesNotContain("孙七", browser.Get("MemberOrderDetail.aspx?id=" + theirs + "&Language=1"));
            // The consignee 周<i>八 must appear HTML-encoded, as 周&lt;i&gt;八.
            Assert.Contains(">周&lt;i&gt;八<", browser.Get("MemberOrderDetail.aspx?id=" + mine + "&Language=1"));
            // Posting theirs as OrderId from the detail page of mine must neither mark theirs paid
            // nor delete it.
            browser.Click("ControlButton1", "OrderId", theirs);
            browser.Click("ControlButton0", "OrderId", theirs);
            // Gives the PurchaserState and goods count of an order joined by |; a missing order
            // gives - in place of the state.
            string count = "SELECT ifnull((SELECT PurchaserState FROM orderTable WHERE OrderNum='{0}'), '-') || '|' || (SELECT count(*) FROM goods WHERE OrderNum='{0}');";
            // Both orders are untouched after the two posts: state 0 with one goods row.
            Assert.Equal("0|1", _site.Sql(string.Format(count, num)));
            Assert.Equal("0|1", _site.Sql(string.Format(count, num + "1")));
            browser.Get("MemberOrderDetail.aspx?id=" + mine + "&Language=1");
            // Deleting his own order removes it and its goods rows, so the result is -|0.
            browser.Click("ControlButton0");
            Assert.Equal("-|0", _site.Sql(string.Format(count, num + "1")));
        }

        [Fact]
        public void MemberDeletesAnOrderAndVisitorIsAskedToSignIn()
        {
            Browser browser = Member("buyer2");
            string memberId = _site.Sql("SELECT MemberId FROM member WHERE MemberName='buyer2';");
            // The order is inserted directly with a fixed number, and its OrderId is taken from
            // last_insert_rowid in the same call.
            string id = _site.Sql("INSERT INTO orderTable (OrderNum, MemberId, TotalPrices, SiteLanguage) VALUES ('26121400000000001', " + memberId + ", '5.00', 1); SELECT last_insert_rowid();");
            browser.Get("MemberOrderDetail.aspx?id=" + id + "&Language=1");
            browser.Click("ControlButton0");
            // Deleting from the detail page returns to the order list.
            Assert.EndsWith("/MemberOrder.aspx", browser.Address.AbsolutePath);
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM orderTable WHERE OrderId=" + id + ";"));
            // A visitor who is not signed in gets the members-only message on the order page.
            Assert.Contains("此栏目只对会员开放", new Browser(_site).Get("Order.aspx?Language=1"));
        }
    }
}
