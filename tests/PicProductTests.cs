/*
 * Seeds menus, classes, pictures and products straight into the database through SiteFixture, then
 * checks the public picture and product pages and the picture and product modules by their HTML.
 * Menu, Class, Pic and Product each return the new row id, so the tests chain them: a menu, then a
 * class under it, then items under the class. Every name carries a per-test prefix, so substring
 * checks can't match rows from other tests. Two tests write their own .aspx pages into the site
 * root to place the module controls directly.
 */
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>Pictures, products and the home page modules (issue 11), on rows shaped as the back office writes them.</summary>
    [Collection("Site")]
    public class PicProductTests
    {
        private readonly SiteFixture _site;

        public PicProductTests(SiteFixture site)
        {
            _site = site;
        }

        // A menu of the type (2 pictures, 3 products) with its root class, as D_Menu adds it; gives the menu id.
        private string Menu(string file, int attributer, int encrypt = 0)
        {
            // encrypt 1 makes the menu members-only, as the product list right test uses it.
            string menu = _site.Insert($"INSERT INTO menu (MenuName,FileName,Attributer,Encrypt,Show,SiteLanguage) VALUES ('{file}','{file}',{attributer},{encrypt},1,1)");
            // Product menus get a ProductConfig row that names three attributes but sets
            // AttributeNum to 2. The detail test relies on this to see only the first two
            // attributes shown.
            if (attributer == 3)
                _site.Sql($"INSERT INTO ProductConfig (MenuId,AttributeNum,Attribute0,Attribute1,Attribute2) VALUES ({menu},2,'颜色','重量','产地');");
            return menu;
        }

        private string Class(string table, string file, string menuId, string parentId)
        {
            // table is "Pic" or "Product" and selects the class table by name. A parentId of "0"
            // makes a root class, and another class id makes a subclass of it.
            return _site.Insert($"INSERT INTO {table}Class (ClassName,FileName,MenuId,ParentId,SiteLanguage) VALUES ('{file}类','{file}',{menuId},{parentId},1)");
        }

        private string Pic(string classId, string menuId, string title, string addTime)
        {
            // Every picture shares the same small and big image paths. The big path is what the
            // detail page must show.
            return _site.Insert($"INSERT INTO Pic (PicClassId,Title,PicShortContent,PicContent,PicPathSmall,PicPathBig,MenuId,AddTime,SiteLanguage) VALUES ({classId},'{title}','{title}简介','<p>{title}正文</p>','/UpLoad/s.jpg','/UpLoad/b.jpg',{menuId},'{addTime}',1)");
        }

        private string Product(string classId, string menuId, string name, string price)
        {
            // All products share the same three attribute values and AddTime. price is spliced in
            // as SQL text, so "1234.5" is stored as a number.
            return _site.Insert($"INSERT INTO Product (ProductClassId,ProductName,ProductNumber,Price,ProductContent,Attribute0,Attribute1,Attribute2,MenuId,AddTime,SiteLanguage) VALUES ({classId},'{name}','NO-{name}',{price},'<p>{name}详细</p>','黑色','5kg','上海',{menuId},'2023-01-01 00:00:00',1)");
        }

        private static int Count(string html, string text)
        {
            // Escaping makes the text match literally, so the ? and . in URLs don't act as regex
            // syntax.
            return Regex.Matches(html, Regex.Escape(text)).Count;
        }

        [Fact]
        public void PicListShowsClassAndSubclassesInTheConfiguredGridAndPages()
        {
            string menu = Menu("i11pics", 2);
            string top = Class("Pic", "i11pics", menu, "0");
            string sub = Class("Pic", "i11picsub", menu, top);
            // A sibling root class holds the newest picture of all. Its absence proves the list
            // takes only the requested class and its subclasses.
            Pic(Class("Pic", "i11picother", menu, "0"), menu, "i11elsewhere", "2030-01-01 00:00:00");
            Pic(top, menu, "i11oldest", "2020-01-01 00:00:00");
            // Inserts twelve subclass pictures one day apart, each with a ten-character suffix to
            // test title shortening. Together with the oldest picture in the top class this makes
            // 13, so a twelve-picture first page leaves one for page two.
            _site.Sql($"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<12) INSERT INTO Pic (PicClassId,Title,PicPathSmall,MenuId,AddTime,SiteLanguage) SELECT {sub},'i11pic'||i||'一二三四五六七八九十','/UpLoad/s.jpg',{menu},datetime('2021-01-01','+'||i||' days'),1 FROM n;");
            Browser browser = new Browser(_site);
            string first = browser.Get("Pic.aspx?FileName=i11pics&Language=1");
            // The detail links carry the subclass's FileName, not the menu's.
            Assert.Equal(12, Count(first, "PicDetail.aspx?FileName=i11picsub&amp;Id="));
            // Three table rows for twelve pictures means four pictures per row.
            Assert.Equal(3, Count(first, "<tr>"));
            Assert.Contains("width=\"120\" height=\"90\"", first);
            // The newest picture, number 12, is shown with its title cut four characters into the
            // suffix.
            Assert.Contains("<br />i11pic12一二三四</a>", first);
            Assert.DoesNotContain("i11elsewhere", first);
            string second = browser.Get("Pic.aspx?FileName=i11pics&Language=1&page=2");
            // Page two holds the single leftover, the oldest picture, because the list runs newest
            // first.
            Assert.Equal(1, Count(second, "PicDetail.aspx?"));
            Assert.Contains("i11oldest", second);
        }

        [Fact]
        public void PicDetailShowsTheLargePictureTextAndDateInItsLanguageOnly()
        {
            string menu = Menu("i11pic", 2);
            string id = Pic(Class("Pic", "i11pic", menu, "0"), menu, "i11sunset", "2023-04-05 06:07:08");
            Browser browser = new Browser(_site);
            string html = browser.Get($"PicDetail.aspx?FileName=i11pic&Id={id}&Language=1");
            Assert.Contains("<p>i11sunset正文</p>", html);
            // Only the date part of AddTime is shown.
            Assert.Contains(">2023-04-05</span>", html);
            Assert.Contains("src=\"/UpLoad/b.jpg\" style=\"height:400px;width:500px;\"", html);
            // The row is language 1, so asking for the same id in language 2 must answer 404.
            browser.Get($"PicDetail.aspx?FileName=i11pic&Id={id}&Language=2");
            Assert.Equal(HttpStatusCode.NotFound, browser.Status);
        }

        [Fact]
        public void ProductListShowsPriceInTheMoneyUnit()
        {
            string menu = Menu("i11goods", 3);
            Product(Class("Product", "i11goods", menu, "0"), menu, "i11tv", "1234.5");
            string html = new Browser(_site).Get("Product.aspx?FileName=i11goods&Language=1");
            Assert.Contains(">i11tv</a>", html);
            Assert.Contains("NO-i11tv", html);
            // 1234.5 is shown with two decimals behind the currency sign.
            Assert.Contains("￥1234.50", html);
        }

        [Fact]
        public void ProductDetailShowsTheConfiguredAttributesAndOpensTheCart()
        {
            string menu = Menu("i11shop", 3);
            string id = Product(Class("Product", "i11shop", menu, "0"), menu, "i11fridge", "99");
            string html = new Browser(_site).Get($"ProductDetail.aspx?FileName=i11shop&Id={id}&Language=1");
            Assert.Contains("<p>i11fridge详细</p>", html);
            Assert.Contains("￥99.00", html);
            // The label comes from ProductConfig and the value from the product row, with a
            // newline between the two spans.
            Assert.Contains("<span class=\"attributeLabel0\">颜色：</span>\n<span class=\"attribute0\">黑色</span>", html);
            Assert.Contains("<span class=\"attribute1\">5kg</span>", html);
            // The third attribute value is left out because AttributeNum is 2.
            Assert.DoesNotContain("上海", html);
            // The cart button passes the product id and the current language, 1.
            Assert.Contains($"onclick=\"return CartOpen({id},1);\"", html);
            Assert.Contains("window.open(\"Cart.aspx?id=\" + id + \"&Language=\" + language", html);
        }

        [Fact]
        public void MemberWithTheListRightSeesTheProductListButNotTheDetail()
        {
            string menu = Menu("i11secret", 3, 1);
            string cls = Class("Product", "i11secret", menu, "0");
            string id = Product(cls, menu, "i11hidden", "1");
            // The RoleList entry is built from type 3 and this class id. The test expects it to
            // open the list but not the detail.
            string role = _site.Insert($"INSERT INTO memberRole (Title,RoleList,SiteLanguage) VALUES ('i11','3_{cls}_a',1)");
            _site.Sql($"INSERT INTO Member (MemberName,Password,RoleId,SiteLanguage) VALUES ('i11member','6FA59390F8AB99F68A106F057BAB1BA0',{role},1);");
            Browser browser = new Browser(_site);
            // Before sign-in, the members-only list hides the product.
            Assert.DoesNotContain("i11hidden", browser.Get("Product.aspx?FileName=i11secret&Language=1"));
            browser.Json("WS_Member.asmx/Login", "{\"memberName\":\"i11member\",\"password\":\"member10\"}");
            Assert.Contains(">i11hidden</a>", browser.Get("Product.aspx?FileName=i11secret&Language=1"));
            string detail = browser.Get($"ProductDetail.aspx?FileName=i11secret&Id={id}&Language=1");
            Assert.Contains("此栏目只对会员开放，请先登录。", detail);
            Assert.DoesNotContain("i11hidden详细", detail);
        }

        [Fact]
        public void ModulesShowTheNewestOfAClassAndKeepThemCached()
        {
            string menu = Menu("i11mod", 2);
            string top = Class("Pic", "i11mod", menu, "0");
            Pic(top, menu, "i11old", "2020-01-01 00:00:00");
            Pic(Class("Pic", "i11modsub", menu, top), menu, "i11new", "2022-01-01 00:00:00");
            Pic(top, menu, "i11mid", "2021-01-01 00:00:00");
            string goods = Menu("i11modgoods", 3);
            string goodsClass = Class("Product", "i11modgoods", goods, "0");
            Product(goodsClass, goods, "i11radio", "7.5");
            // The page places both modules. The picture module is set to one row of two columns,
            // so it holds two pictures.
            File.WriteAllText(Path.Combine(_site.Root, "i11modules.aspx"), "<%@ Page Language=\"C#\" %><form runat=\"server\">"
                + $"<pelsaVio:PicModule ID=\"I11Pics\" runat=\"server\" ClassId=\"{top}\" RowNum=\"1\" ColumnsNum=\"2\" />"
                + $"<pelsaVio:ProductModule ID=\"I11Goods\" runat=\"server\" ClassId=\"{goodsClass}\" /></form>");
            Browser browser = new Browser(_site);
            string html = browser.Get("i11modules.aspx");
            // Of the three pictures under the class and its subclass, the two newest appear newest
            // first and the oldest is dropped. Newlines are removed so .* can span the markup.
            Assert.Matches("i11new</a>.*i11mid</a>", html.Replace("\n", ""));
            Assert.DoesNotContain("i11old", html);
            Assert.Contains("￥7.50", html);
            // This picture is newer than all the others, yet the second view leaves it out because
            // the module output is kept from the first view.
            Pic(top, menu, "i11newest", "2023-01-01 00:00:00");
            Assert.DoesNotContain("i11newest", browser.Get("i11modules.aspx"));
        }

        [Fact]
        public void ModulesShowOnlyTheVisitorsLanguageAfterAnotherLanguagesVisit()
        {
            string menu = Menu("i18lang", 2);
            string pics = Class("Pic", "i18lang", menu, "0");
            Pic(pics, menu, "i18zhpic", "2022-01-01 00:00:00");
            // Pic always writes language 1, so the English picture is switched to language 2
            // afterwards. The same is done for the English product below.
            _site.Sql("UPDATE Pic SET SiteLanguage=2 WHERE PicId=" + Pic(pics, menu, "i18enpic", "2022-01-01 00:00:00") + ";");
            string goods = Menu("i18langgoods", 3);
            string goodsClass = Class("Product", "i18langgoods", goods, "0");
            Product(goodsClass, goods, "i18zhgoods", "1");
            _site.Sql("UPDATE Product SET SiteLanguage=2 WHERE ProductId=" + Product(goodsClass, goods, "i18engoods", "1") + ";");
            File.WriteAllText(Path.Combine(_site.Root, "i18modules.aspx"), "<%@ Page Language=\"C#\" %><form runat=\"server\">"
                + $"<pelsaVio:PicModule ID=\"I18Pics\" runat=\"server\" ClassId=\"{pics}\" /><pelsaVio:ProductModule ID=\"I18Goods\" runat=\"server\" ClassId=\"{goodsClass}\" /></form>");
            Browser browser = new Browser(_site);
            // The language 1 visit comes first, so the English view that follows must not reuse
            // what the modules kept for language 1.
            Assert.Contains("i18zhgoods", browser.Get("i18modules.aspx?Language=1"));
            string english = browser.Get("i18modules.aspx?Language=2");
            Assert.Contains("i18enpic", english);
            Assert.Contains("i18engoods", english);
            // The i18zh prefix covers both Chinese rows.
            Assert.DoesNotContain("i18zh", english);
        }

        [Fact]
        public void HomeMasterHoldsThePictureAndProductModules()
        {
            // A page holding only the master directive shows what Default/Index.master renders by
            // itself.
            File.WriteAllText(Path.Combine(_site.Root, "i11home.aspx"), "<%@ Page Language=\"C#\" MasterPageFile=\"~/Master/Default/Index.master\" %>");
            string html = new Browser(_site).Get("i11home.aspx");
            Assert.Contains("<h2>最新图片</h2><div class=\"picModule\">", html);
            Assert.Contains("<h2>最新产品</h2><div class=\"productModule\">", html);
        }
    }
}
