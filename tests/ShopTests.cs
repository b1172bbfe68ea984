/*
 * Exercises the product module's back office. Each test seeds menus, classes, products, orders and
 * delivery rows with SiteFixture.Sql, drives the pages with a Browser, then reads the tables back
 * to see what the forms changed. Each test instance has its own random prefix in _n, so names,
 * file names and order searches stay unique in the shared database. Menu builds the product menu
 * most tests start from, Root finds its top class, and Manager gives either an admin session or
 * one limited to a rights string. The rights tests post ids of rows the manager may not touch,
 * then expect the refusal message and unchanged rows.
 */
using System;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>The product module's back office: products, classes, attributes, orders, delivery and payment.</summary>
    [Collection("Site")]
    public class ShopTests
    {
        private readonly SiteFixture _site;
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own eight hex
        /// characters. The prefix is also the file name of the menu and its root class, which
        /// AClassFileNameIsTakenOnlyOnce collides with on purpose.
        /// </summary>
        private readonly string _n = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public ShopTests(SiteFixture site)
        {
            _site = site;
        }

        // A product menu as the menu page writes it: the menu, its root class and (when withConfig) its product config.
        private string Menu(bool withConfig, string attributes = "0")
        {
            // Attributer 3 is the product menu kind, the same value that makes the public menu
            // link to Product.aspx. The trailing SELECT returns the new id.
            string id = _site.Sql(string.Format("INSERT INTO menu (MenuName,FileName,Attributer,SiteLanguage) VALUES ('{0}','{0}',3,1); SELECT last_insert_rowid();", _n));
            if (withConfig)
                _site.Sql(string.Format("INSERT INTO ProductClass (ParentId,ClassName,FileName,MenuId,SiteLanguage) VALUES (0,'{0}','{0}',{1},1);" +
                    "INSERT INTO ProductConfig (MenuId,AttributeNum,Attribute0,Attribute1) VALUES ({1},{2},'颜色','尺寸');", _n, id, attributes));
            return id;
        }

        // A browser signed in as admin, or as a new manager whose group holds only the given rights.
        private Browser Manager(string rights = null)
        {
            // The rights strings these tests pass have the shapes "3_<class>_a", "m<menu>_h" and
            // the page names used by SettingsTests.
            return rights == null ? _site.Admin() : _site.Manager(_n, rights);
        }

        private string Root(string menu)
        {
            // A menu built by Menu(true) has exactly one class with ParentId 0.
            return _site.Sql("SELECT ProductClassId FROM ProductClass WHERE ParentId=0 AND MenuId=" + menu);
        }

        [Fact]
        public void ManagerAddsEditsSearchesAndDeletesAProduct()
        {
            string menu = Menu(true, "1");
            Browser b = Manager();
            Assert.Contains("颜色", b.Get("manage/ProductList.aspx?MenuId=" + menu));
            // The page stays on this menu's list after saving, so the later EditBt, SearchBt and
            // DelBt presses act on its only product.
            b.Click("Save", "ProductName", "灯" + _n, "ProductNumber", "N" + _n, "Price", "12.5", "Attribute0", "红",
                "PicSmall", "/UpLoad/s.jpg", "PicBig", "/UpLoad/b.jpg", "ProductShortContent", "短", "ProductContent", "<p>长</p>");
            Assert.Contains("产品添加成功", b.Html);
            // The PicSmall field is stored in PicPathSmall, and the HTML content is kept as
            // posted.
            Assert.Equal("灯" + _n + "|12.5|红|/UpLoad/s.jpg|<p>长</p>", _site.Sql("SELECT ProductName,Price,Attribute0,PicPathSmall,ProductContent FROM Product WHERE MenuId=" + menu));
            b.Click("EditBt");
            Assert.Contains("value=\"N" + _n + "\"", b.Html);
            b.Click("Save", "Price", "20", "Attribute0", "蓝");
            Assert.Contains("产品更新成功", b.Html);
            // The count stays at 1, so saving an edit updates the row instead of adding one.
            Assert.Equal("1|20|蓝", _site.Sql("SELECT count(*),Price,Attribute0 FROM Product WHERE MenuId=" + menu));
            Assert.Contains("暂无产品", b.Click("SearchBt", "SearchKey", "nothing"));
            // Searching by the product number finds the product by its name.
            Assert.Contains("灯" + _n, b.Click("SearchBt", "SearchKey", "N" + _n));
            b.Click("DelBt");
            Assert.Contains("产品删除成功", b.Html);
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM Product WHERE MenuId=" + menu));
        }

        [Fact]
        public void AProductNeedsEveryAttributeOfItsMenu()
        {
            string menu = Menu(true, "2");
            Browser b = Manager();
            b.Get("manage/ProductList.aspx?MenuId=" + menu);
            // AttributeNum is 2 but only Attribute0 is filled, so the save is refused with a
            // message naming the second attribute, and nothing is stored.
            b.Click("Save", "ProductName", "x", "Attribute0", "红", "PicSmall", "s.jpg", "PicBig", "b.jpg");
            Assert.Contains("必须填写: 尺寸", b.Html);
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM Product WHERE MenuId=" + menu));
        }

        [Fact]
        public void ManagerAddsEditsAndDeletesProductClassesInATree()
        {
            string menu = Menu(true), root = Root(menu);
            Browser b = Manager();
            b.Get("manage/ProductClass.aspx?MenuId=" + menu);
            b.Click("AddClass", "ClassList", root, "ClassName", "子", "FileName", _n + "a", "OrderId", "1");
            Assert.Contains("分类添加成功", b.Html);
            // The child is the only class under the root, so this single-value query is exact.
            string child = _site.Sql("SELECT ProductClassId FROM ProductClass WHERE ParentId=" + root);
            b.Click("AddClass", "ClassList", child, "ClassName", "孙", "FileName", _n + "b", "OrderId", "1");
            // The grandchild is listed with a ┠ mark before its name, which shows its depth in the
            // tree.
            Assert.Contains("┠孙", b.Html);
            b.Click("EditBt");
            b.Click("UpdateBt", "ClassName", "子二");
            Assert.Contains("分类编辑成功", b.Html);
            Assert.Equal("子二", _site.Sql("SELECT ClassName FROM ProductClass WHERE ProductClassId=" + child));
            // Puts a product into the grandchild, so that deleting the child must also take
            // classes and products below it.
            _site.Sql(string.Format("INSERT INTO Product (ProductClassId,ProductName,MenuId) SELECT ProductClassId,'p',{0} FROM ProductClass WHERE ParentId={1};", menu, child));
            b.Click("DelBt");
            Assert.Contains("分类删除成功", b.Html);
            // Only the root class is left, and the menu has no products: the delete reached the
            // whole branch.
            Assert.Equal("1|0", _site.Sql("SELECT count(*),(SELECT count(*) FROM Product WHERE MenuId=" + menu + ") FROM ProductClass WHERE MenuId=" + menu));
        }

        [Fact]
        public void AClassFileNameIsTakenOnlyOnce()
        {
            string menu = Menu(true);
            Browser b = Manager();
            b.Get("manage/ProductClass.aspx?MenuId=" + menu);
            // The file name equals the root class's own, so the class is refused and the class
            // count stays at 1.
            b.Click("AddClass", "ClassList", Root(menu), "ClassName", "重名", "FileName", _n, "OrderId", "1");
            Assert.Contains("文件名已存在", b.Html);
            Assert.Equal("1", _site.Sql("SELECT count(*) FROM ProductClass WHERE MenuId=" + menu));
        }

        [Fact]
        public void ManagerSetsTheAttributesTheProductFormShows()
        {
            string menu = Menu(false);
            Browser b = Manager();
            b.Get("manage/Product.aspx?MenuId=" + menu);
            // Opening Product.aspx for a menu without config creates both its root class and a
            // ProductConfig row with AttributeNum 0.
            Assert.Equal(_n + "|0", _site.Sql("SELECT c.FileName,f.AttributeNum FROM ProductClass c, ProductConfig f WHERE c.MenuId=f.MenuId AND f.MenuId=" + menu));
            // With the second name empty, the save is not applied, and AttributeNum stays 0 as
            // checked next.
            b.Click("Save", "AttributeNum", "2", "Attribute0", "产地", "Attribute1", "");
            Assert.Equal("0", _site.Sql("SELECT AttributeNum FROM ProductConfig WHERE MenuId=" + menu));
            b.Click("Save", "AttributeNum", "2", "Attribute0", "产地", "Attribute1", "重量");
            Assert.Contains("配置更新成功", b.Html);
            // Opened without MenuId, the list still uses the menu chosen earlier in this Browser,
            // so it shows the new attribute.
            Assert.Contains("重量", b.Get("manage/ProductList.aspx"));
        }

        [Fact]
        public void ManagerOpensAnOrderAndMovesItsStateOn()
        {
            // The leading digit differs in each test and Ticks adds a time-based number, so the
            // order number search finds only this order.
            string menu = Menu(true), num = "9" + DateTime.Now.Ticks;
            // Each last_insert_rowid() reads the row inserted just before it, so the order gets
            // the new delivery and the goods row gets the new product.
            _site.Sql(string.Format("INSERT INTO Delivery (DeliveryName,DeliveryMoney,SiteLanguage) VALUES ('快递{1}',8,1);" +
                "INSERT INTO orderTable (OrderNum,ConsigneeName,TotalPrices,DeliveryId,SiteLanguage) VALUES ('{0}','张三','30',last_insert_rowid(),1);" +
                "INSERT INTO Product (ProductName,MenuId) VALUES ('书{1}',{2}); INSERT INTO goods (OrderNum,ProductId,Num) VALUES ('{0}',last_insert_rowid(),3);", num, _n, menu));
            Browser b = Manager();
            b.Get("manage/OrderList.aspx?MenuId=" + menu);
            b.Click("SearchBt", "OrderNumKey", num);
            // A new order starts unconfirmed and unpaid.
            Assert.Contains("未确认[未付款]", b.Html);
            b.Click("DisposalBt");
            Assert.Contains("张三", b.Html);
            Assert.Contains("书" + _n, b.Html);
            Assert.Contains("快递" + _n, b.Html);
            // The delivery fee of 8 is shown with two decimals.
            Assert.Contains("8.00", b.Html);
            string state = "SELECT BargainorState FROM orderTable WHERE OrderNum='" + num + "'";
            // Each button moves BargainorState one step: 0 to 1 here, then 2 and 3.
            b.Click("ConfirmPaymentBt");
            Assert.Equal("1", _site.Sql(state));
            b.Click("ConfirmShipmentBt");
            Assert.Equal("2", _site.Sql(state));
            b.Click("ArchiveBt");
            Assert.Equal("3", _site.Sql(state));
            // At state 3 the order shows as completed, while the bracketed payment status still
            // reads unpaid.
            Assert.Contains("已完成[未付款]", b.Html);
            // Filtering on state 0 no longer finds the moved order.
            Assert.Contains("暂无订单", b.Click("SearchBt", "OrderNumKey", num, "BargainorStateList", "0"));
        }

        [Fact]
        public void ProductsAndOrdersPageByTwenty()
        {
            string menu = Menu(true);
            // Both CTEs make 21 rows. Product i is dated i days after the start, so p1x is the
            // oldest. The trailing x followed by < keeps p1x from matching inside p10x to p19x.
            _site.Sql(string.Format("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<21) INSERT INTO Product (ProductClassId,ProductName,MenuId,AddTime)"
                + " SELECT {1},'{0}p'||i||'x',{2},datetime('2020-01-01','+'||i||' days') FROM n;"
                + "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<21) INSERT INTO orderTable (OrderNum,SiteLanguage) SELECT '{0}o'||i||'x',1 FROM n;", _n, Root(menu), menu));
            Browser b = Manager();
            // With 20 rows a page and the newest first, the oldest product drops to page 2.
            Assert.DoesNotContain(_n + "p1x<", b.Get("manage/ProductList.aspx?MenuId=" + menu));
            Assert.Contains(_n + "p1x<", b.PostBack("ProductList", "Page$2"));
            b.Get("manage/OrderList.aspx");
            Assert.DoesNotContain(_n + "o1x<", b.Click("SearchBt", "OrderNumKey", _n + "o"));
            // Orders also list newest first, so o1x alone is on page 2 and o2x stays on page 1.
            Assert.Contains(_n + "o1x<", b.PostBack("OrderList", "Page$2"));
            Assert.DoesNotContain(_n + "o2x<", b.Html);
        }

        [Fact]
        public void AnArchivedOrderKeepsItsButtonsToItself()
        {
            string num = "8" + DateTime.Now.Ticks;
            // Order 1 is already archived (state 3). Order 2 is new and holds one goods row.
            _site.Sql(string.Format("INSERT INTO orderTable (OrderNum,SiteLanguage,BargainorState) VALUES ('{0}1',1,3);" +
                "INSERT INTO orderTable (OrderNum,SiteLanguage) VALUES ('{0}2',1); INSERT INTO goods (OrderNum,ProductId) VALUES ('{0}2',1);", num));
            Browser b = Manager();
            b.Get("manage/OrderList.aspx?MenuId=" + Menu(true));
            b.Click("SearchBt", "OrderNumKey", num + "1");
            // An archived order's detail offers no cancel button.
            Assert.DoesNotContain("CancelOrderBt", b.Click("DisposalBt"));
            b.Click("SearchBt", "OrderNumKey", num + "2");
            b.Click("DisposalBt");
            b.Click("CancelOrderBt");
            Assert.Contains("订单取消操作成功", b.Html);
            // Cancelling deletes both the order and its goods rows.
            Assert.Equal("0|0", _site.Sql("SELECT count(*),(SELECT count(*) FROM goods WHERE OrderNum='" + num + "2') FROM orderTable WHERE OrderNum='" + num + "2'"));
        }

        [Fact]
        public void AnOrderOfTheLanguageBeingEditedOpens()
        {
            string num = "7" + DateTime.Now.Ticks;
            // The order exists only in language 2, so it opens only after the editing language is
            // switched.
            _site.Sql("INSERT INTO orderTable (OrderNum,ConsigneeName,SiteLanguage) VALUES ('" + num + "','Tom',2);");
            Browser b = Manager();
            b.Get("manage/OrderList.aspx?MenuId=" + Menu(true));
            b.PostBack("SiteLanguageList", "", "SiteLanguageList", "2");
            b.Get("manage/OrderList.aspx");
            b.Click("SearchBt", "OrderNumKey", num);
            Assert.Contains("Tom", b.Click("DisposalBt"));
        }

        [Fact]
        public void ManagerAddsEditsAndDeletesDeliveryAndPaymentMethods()
        {
            Browser b = Manager();
            b.Get("manage/DeliveryConfig.aspx?MenuId=" + Menu(true));
            b.Click("Save", "DeliveryName", "邮" + _n, "DeliveryMoney", "10", "DeliveryContent", "三天");
            Assert.Contains(">邮" + _n + "<", b.Html);
            b.Click("EditBt");
            // Only the fee is posted, yet the stored content and IsDel must come through the edit
            // unchanged.
            b.Click("Save", "DeliveryMoney", "12.5");
            Assert.Equal("12.5|三天|0", _site.Sql("SELECT DeliveryMoney,DeliveryContent,IsDel FROM Delivery WHERE DeliveryName='邮" + _n + "'"));
            // Deleting only sets IsDel to 1 and hides the row from the list.
            Assert.DoesNotContain(">邮" + _n + "<", b.Click("DelBt"));
            Assert.Equal("1", _site.Sql("SELECT IsDel FROM Delivery WHERE DeliveryName='邮" + _n + "'"));

            b.Get("manage/PaymentConfig.aspx");
            b.Click("Save", "PaymentName", "汇" + _n, "PaymentContent", "账号");
            Assert.Contains(">汇" + _n + "<", b.Html);
            b.Click("EditBt");
            b.Click("Save", "PaymentName", "银" + _n);
            Assert.Equal("账号|0", _site.Sql("SELECT PaymentContent,IsDel FROM Payment WHERE PaymentName='银" + _n + "'"));
            // The payment method is deleted the same way, by setting IsDel and keeping the row.
            Assert.DoesNotContain(">银" + _n + "<", b.Click("DelBt"));
            Assert.Equal("1", _site.Sql("SELECT IsDel FROM Payment WHERE PaymentName='银" + _n + "'"));
        }

        [Fact]
        public void AManagerWorksOnlyWithTheRightsOfHisGroup()
        {
            string menu = Menu(true, "0"), root = Root(menu);
            // This group may edit rows of the root class, but it may not add products or classes,
            // and the config pages show Save disabled.
            Browser b = Manager("3_" + root + "_a");
            b.Get("manage/ProductList.aspx?MenuId=" + menu);
            b.Click("Save", "ProductName", "x", "PicSmall", "s.jpg", "PicBig", "b.jpg");
            Assert.Contains("您无此权限", b.Html);
            Assert.Equal("0", _site.Sql("SELECT count(*) FROM Product WHERE MenuId=" + menu));
            b.Get("manage/ProductClass.aspx");
            b.Click("AddClass", "ClassList", root, "ClassName", "x", "FileName", _n + "x", "OrderId", "1");
            Assert.Contains("您无此权限", b.Html);
            Assert.Matches("\\$Save\"[^>]*disabled", b.Get("manage/Product.aspx"));
            Assert.Matches("\\$Save\"[^>]*disabled", b.Get("manage/DeliveryConfig.aspx"));
        }

        [Fact]
        public void PostedRowsAreCheckedAgainstTheRowsOwnClass()
        {
            string menu = Menu(true), root = Root(menu);
            // A child class under the root, so the test has one product inside the manager's class
            // and one outside it.
            string child = _site.Insert(string.Format("INSERT INTO ProductClass (ParentId,ClassName,FileName,OrderId,MenuId,SiteLanguage) VALUES ({0},'子','{1}c',1,{2},1)", root, _n, menu));
            string product = "INSERT INTO Product (ProductClassId,ProductName,ProductNumber,Price,AddTime,MenuId,SiteLanguage) VALUES ({0},'{1}','n',1,'2020-01-01',{2},1)";
            _site.Sql(string.Format(product, root, "甲", menu));
            string other = _site.Insert(string.Format(product, child, "乙", menu));
            Browser b = Manager("3_" + root + "_a");
            b.Get("manage/ProductList.aspx?MenuId=" + menu);
            // The first row's delete button is refused for this group.
            Assert.Contains("您无此权限", b.Click("DelBt"));
            b.Click("EditBt"); // 甲, of the class the manager may edit
            // The edit form was opened for the allowed product, but EditId is replaced with the
            // child-class product's id. The check follows the posted row's own class, so the save
            // is refused.
            Assert.Contains("您无此权限", b.Click("Save", "EditId", other, "ProductName", "改"));
            // Both products are still there, and none was renamed.
            Assert.Equal("2|0", _site.Sql("SELECT count(*),(SELECT count(*) FROM Product WHERE ProductName='改') FROM Product WHERE MenuId=" + menu));
            b.Get("manage/ProductClass.aspx");
            Assert.Contains("您无此权限", b.Click("DelBt"));
            b.Click("EditBt");
            Assert.Contains("您无此权限", b.Click("UpdateBt", "ClassName", "改"));
            // Both classes remain, and the child keeps its name after the refused delete and
            // update.
            Assert.Equal("2|子", _site.Sql("SELECT count(*),(SELECT ClassName FROM ProductClass WHERE ProductClassId=" + child + ") FROM ProductClass WHERE MenuId=" + menu));
        }

        [Fact]
        public void ConfigDeliveryAndOrderCommandsNeedTheirRights()
        {
            // A second menu whose config id is posted from the first menu's page, to test the
            // check against the posted row.
            string menu = Menu(true), other = Menu(true), num = "5" + DateTime.Now.Ticks;
            string config = _site.Sql("SELECT ProductConfigId FROM ProductConfig WHERE MenuId=" + other);
            _site.Sql("INSERT INTO Delivery (DeliveryName,DeliveryMoney,SiteLanguage) VALUES ('运" + _n + "',5,1)");
            string order = _site.Insert("INSERT INTO orderTable (OrderNum,SiteLanguage) VALUES ('" + num + "',1)");
            // A group with a single rights entry for the first menu.
            Browser b = Manager("m" + menu + "_h");
            b.Get("manage/Product.aspx?MenuId=" + menu);
            Assert.Contains("您无此权限", b.Click("Save", "ProductConfigId", config, "AttributeNum", "1", "Attribute0", "改"));
            Assert.Equal("0", _site.Sql("SELECT AttributeNum FROM ProductConfig WHERE MenuId=" + other));
            b.Get("manage/DeliveryConfig.aspx");
            Assert.Contains("您无此权限", b.Click("DelBt"));
            Assert.Contains("您无此权限", b.Click("Save", "DeliveryName", "新" + _n, "DeliveryMoney", "1"));
            // The LIKE pattern matches both the seeded and the posted delivery name: one row and
            // no IsDel means nothing was added or deleted.
            Assert.Equal("1|0", _site.Sql("SELECT count(*),sum(IsDel) FROM Delivery WHERE DeliveryName LIKE '%" + _n + "'"));
            b.Get("manage/OrderList.aspx");
            // Each order command, posted with this order's id, is refused.
            foreach (string button in new[] { "ConfirmPaymentBt", "ConfirmShipmentBt", "ArchiveBt", "CancelOrderBt" })
                Assert.Contains("您无此权限", b.Click(button, "EditId", order));
            // The order still exists and its state is still 0.
            Assert.Equal("1|0", _site.Sql("SELECT count(*),sum(BargainorState) FROM orderTable WHERE OrderNum='" + num + "'"));
        }

        [Fact]
        public void TheConsigneesTextIsShownAsText()
        {
            string num = "6" + DateTime.Now.Ticks;
            // char(13,10) puts a carriage return and line feed inside the remark.
            _site.Sql("INSERT INTO orderTable (OrderNum,ConsigneeName,ConsigneeRemark,SiteLanguage) VALUES ('" + num + "','a<b>c','d<i>e' || char(13,10) || 'f',1);");
            Browser b = Manager();
            b.Get("manage/OrderList.aspx?MenuId=" + Menu(true));
            b.Click("SearchBt", "OrderNumKey", num);
            b.Click("DisposalBt");
            // Markup in the consignee's name is HTML-encoded, not rendered.
            Assert.Contains(">a&lt;b&gt;c<", b.Html);
            // The remark is encoded too, and its line break becomes a <br /> after encoding.
            Assert.Contains(">d&lt;i&gt;e<br />f<", b.Html);
        }
    }
}
