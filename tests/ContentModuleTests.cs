/*
 * Exercises the back-office pages for single pages, articles and pictures and for their classes.
 * Each test makes its own content menu in language 1 and signs a manager in. It opens the module
 * page with that MenuId, clicks grid and form buttons, then checks the page's message and the rows
 * read back through the fixture's Sql. The last test gives a manager rights on single rows and
 * checks that posted ids outside them are refused.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>The back office's content modules: single pages, articles, pictures and their classes.</summary>
    [Collection("Site")]
    public class ContentModuleTests
    {
        private readonly SiteFixture _site;

        public ContentModuleTests(SiteFixture site)
        {
            _site = site;
        }

        private static string Unique()
        {
            // A t followed by 12 hex digits of a new GUID, giving names and file names that no
            // other test uses. It contains nothing special to SQL or to the pattern RowButton
            // builds.
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        // A content menu of the type (0 single page, 1 article, 2 picture) in language 1, as manage/Menu.aspx adds it.
        private string Menu(int type)
        {
            // The menu name and the file name both take the unique name, and last_insert_rowid in
            // the same Sql call gives the new menu id.
            return _site.Sql(string.Format("INSERT INTO menu (MenuName,FileName,Attributer,SiteLanguage) VALUES ('{0}','{0}',{1},1); SELECT last_insert_rowid();", Unique(), type));
        }

        // Signs in and opens the module page of the menu (the menu id then stays in the cookie).
        private Browser Open(string page, string menu, string manager = "admin")
        {
            Browser b = new Browser(_site);
            b.SignIn(manager, "admin");
            b.Get("manage/" + page + "?MenuId=" + menu);
            return b;
        }

        private string Count(string table, string where)
        {
            // The where text goes into the SQL as it stands, and the count comes back as text,
            // compared with strings such as 1.
            return _site.Sql("SELECT count(*) FROM " + table + " WHERE " + where);
        }

        // The posted name of the button in the grid row that shows the text.
        private static string RowButton(Browser b, string text, string button)
        {
            // Finds, within one <tr>, the text followed by a name attribute ending in $ and the
            // button name, and returns that name. The (?:(?!</tr>).)*? parts stop the match at the
            // row's end, and Singleline lets . cross line breaks. The text goes into the pattern
            // unescaped, so it must hold no regex metacharacters. No matching row gives an empty
            // string.
            return Regex.Match(b.Html, "<tr[^>]*>(?:(?!</tr>).)*?" + text + "(?:(?!</tr>).)*?name=\"([^\"]*\\$" + button + ")\"", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void PageCreatesTheRootPageOnceAndSavesItsContent()
        {
            string menu = Menu(0);
            Browser b = Open("Page.aspx", menu);
            // Reopening Page.aspx, here without MenuId since the menu id is kept, must still leave
            // only one root page with ParentId 0.
            b.Get("manage/Page.aspx");
            Assert.Equal("1", Count("SinglePage", "ParentId=0 AND MenuId=" + menu));
            b.Click("UpDate", "PageContent", "<p>hello</p>");
            Assert.Contains("内容更新成功！", b.Html);
            Assert.Equal("<p>hello</p>", _site.Sql("SELECT PageContent FROM SinglePage WHERE MenuId=" + menu));
        }

        [Fact]
        public void PageChildAddsEditsAndDeletesChildPagesWithUniqueFileNames()
        {
            string menu = Menu(0), file = Unique();
            Browser b = Open("Page.aspx", menu);
            b.Get("manage/PageChild.aspx");
            b.Click("Save", "PageTitle", "child", "FileName", file, "OrderId", "5", "PageContent", "x");
            Assert.Contains("栏目添加成功！", b.Html);
            // A second child with the same FileName is refused, so the count stays 1.
            b.Click("Save", "PageTitle", "twin", "FileName", file);
            Assert.Equal("1", Count("SinglePage", "FileName='" + file + "'"));
            // The edit button of the child's row loads it into the form, and the next Save updates
            // that row with the posted title and order.
            b.Click(RowButton(b, file, "EditBt"));
            b.Click("Save", "PageTitle", "renamed", "OrderId", "7");
            Assert.Contains("子栏目编辑成功！", b.Html);
            Assert.Equal("renamed|7", _site.Sql("SELECT Title,OrderId FROM SinglePage WHERE FileName='" + file + "'"));
            b.Click(RowButton(b, file, "DelBt"));
            // After the delete, only the root page that opening Page.aspx made is left.
            Assert.Equal("1", Count("SinglePage", "MenuId=" + menu));
        }

        [Fact]
        public void ArticleAddsEditsAndDeletesArticles()
        {
            string menu = Menu(1);
            Browser b = Open("Article.aspx", menu);
            b.Click("Save", "ArticleTitle", "first", "ArticleContent", "<b>body</b>");
            Assert.Contains("文章添加成功！", b.Html);
            // No Author is posted, yet it is stored as admin, the manager who is signed in.
            Assert.Equal("first|admin|<b>body</b>", _site.Sql("SELECT Title,Author,ArticleContent FROM Article WHERE MenuId=" + menu));
            b.Click(RowButton(b, "first", "EditBt"));
            b.Click("Save", "ArticleTitle", "second");
            Assert.Equal("second", _site.Sql("SELECT Title FROM Article WHERE MenuId=" + menu));
            Assert.DoesNotContain(">second<", b.Click("SearchBt", "SearchKey", "nothing"));
            // The search matches the content <b>body</b> case-insensitively: BODY finds it, while
            // a key found nowhere shows no row.
            Assert.Contains(">second<", b.Click("SearchBt", "SearchKey", "BODY"));
            b.Click(RowButton(b, "second", "DelBt"));
            Assert.Equal("0", Count("Article", "MenuId=" + menu));
        }

        [Theory]
        [InlineData(1, "Article")]
        [InlineData(2, "Pic")]
        public void ListShowsTenRowsAPage(int type, string items)
        {
            string menu = Menu(type);
            Browser b = Open(items + ".aspx", menu);
            // The recursive CTE counts i from 1 to 11 and adds one item per i, named no{i}x and
            // dated 2020-01-01 plus i days, to the menu's class made when the module page was
            // opened. The trailing x keeps no1x from matching inside no10x or no11x.
            _site.Sql(string.Format("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<11) INSERT INTO {0} ({0}ClassId,Title,MenuId,AddTime)"
                + " SELECT {0}ClassId,'no'||i||'x',{1},datetime('2020-01-01','+'||i||' days') FROM {0}Class, n WHERE MenuId={1};", items, menu));
            // Ten rows a page, newest first: page 1 holds no11x down to no2x, and the oldest,
            // no1x, is alone on page 2, reached by posting Page$2 to the grid.
            Assert.DoesNotContain(">no1x<", b.Get("manage/" + items + ".aspx"));
            Assert.Contains(">no2x<", b.Html);
            Assert.Contains(">no1x<", b.PostBack(items + "List", "Page$2"));
            Assert.DoesNotContain(">no2x<", b.Html);
        }

        [Fact]
        public void ArticleRefusesAManagerWithoutTheRightToAdd()
        {
            string menu = Menu(1), name = Unique();
            // A role with an empty RoleList and a manager whose RoleId is the new role's id
            // between commas; the password matches the admin that Open signs in with.
            _site.Sql(string.Format("INSERT INTO managerRole (Title,RoleList,IsAdmin) VALUES ('{0}','',0); INSERT INTO manager (ManagerName,Password,RoleId) VALUES ('{0}','21232F297A57A5A743894A0E4A801FC3',','||last_insert_rowid()||',');", name));
            Browser b = Open("Article.aspx", menu, name);
            // Saving as that manager gets the no-right message, and no article is stored.
            b.Click("Save", "ArticleTitle", "refused", "Author", name);
            Assert.Contains("您无此权限", b.Html);
            Assert.Equal("0", Count("Article", "MenuId=" + menu));
        }

        [Fact]
        public void PicAddsEditsAndDeletesPicturesKeepingTheirPaths()
        {
            string menu = Menu(2);
            Browser b = Open("Pic.aspx", menu);
            // The picture paths are posted only when adding; the edit below posts just the title,
            // and both paths must be kept.
            b.Click("Save", "PicTitle", "pic1", "PicSmall", "/UpLoad/s.jpg", "PicBig", "/UpLoad/b.jpg");
            Assert.Contains("图文添加成功！", b.Html);
            b.Click(RowButton(b, "pic1", "EditBt"));
            b.Click("Save", "PicTitle", "pic2");
            Assert.Contains("图文更新成功！", b.Html);
            Assert.Equal("pic2|/UpLoad/s.jpg|/UpLoad/b.jpg", _site.Sql("SELECT Title,PicPathSmall,PicPathBig FROM Pic WHERE MenuId=" + menu));
            b.Click(RowButton(b, "pic2", "DelBt"));
            Assert.Equal("0", Count("Pic", "MenuId=" + menu));
        }

        [Fact]
        public void PicSearchTakesTheClassWithItsChildren()
        {
            string menu = Menu(2);
            Browser b = Open("Pic.aspx", menu);
            // Class a is made a child of the menu's root class, and its id is returned.
            string a = _site.Sql(string.Format("INSERT INTO PicClass (ParentId,ClassName,MenuId) SELECT PicClassId,'a',{0} FROM PicClass WHERE MenuId={0}; SELECT last_insert_rowid();", menu));
            // a1 and b are inserted in one statement right after a, so they take ids a+1 and a+2.
            // The pictures are placed by those ids: inchild and unmatched in a1, the child of a,
            // and inother in b, a second top-level class.
            _site.Sql(string.Format("INSERT INTO PicClass (ParentId,ClassName,MenuId) VALUES ({1},'a1',{0}),(0,'b',{0});"
                + "INSERT INTO Pic (PicClassId,Title,MenuId) VALUES ({1}+1,'inchild',{0}),({1}+1,'unmatched',{0}),({1}+2,'inother',{0});", menu, a));
            b.Get("manage/Pic.aspx");
            // Searching class a with the key child finds inchild in the child class a1. It finds
            // neither unmatched, whose title lacks the key, nor inother, whose class b lies
            // outside a.
            b.Click("SearchBt", "SearchClassList", a, "SearchKey", "child");
            Assert.Contains("inchild", b.Html);
            Assert.DoesNotContain("unmatched", b.Html);
            Assert.DoesNotContain("inother", b.Html);
        }

        [Theory]
        [InlineData(1, "Article", "ArticleClass")]
        [InlineData(2, "Pic", "PicClass")]
        public void ClassPageAddsEditsAndDeletesAClassWithItsChildrenAndItems(int type, string items, string classes)
        {
            string menu = Menu(type), file = Unique();
            Browser b = Open(items + ".aspx", menu);
            // Opening the module page made the menu's root class, and its id is the parent the new
            // class is added under.
            string root = _site.Sql("SELECT " + classes + "Id FROM " + classes + " WHERE MenuId=" + menu);
            b.Get("manage/" + classes + ".aspx");
            b.Click("AddClass", "ClassList", root, "ClassName", "sub", "FileName", file);
            Assert.Contains("分类添加成功！", b.Html);
            b.Click(RowButton(b, file, "EditBt"));
            b.Click("UpdateBt", "ClassName", "renamed");
            Assert.Equal("renamed", _site.Sql("SELECT ClassName FROM " + classes + " WHERE FileName='" + file + "'"));
            // Adds a grandchild under the new class, then an item in the class with the highest
            // id, which is that grandchild.
            _site.Sql(string.Format("INSERT INTO {2} (ParentId,ClassName,MenuId) SELECT {2}Id,'grandchild',{0} FROM {2} WHERE FileName='{1}';"
                + "INSERT INTO {3} ({2}Id,Title,MenuId) SELECT max({2}Id),'inside',{0} FROM {2};", menu, file, classes, items));
            b.Click(RowButton(b, file, "DelBt"));
            Assert.Contains("分类删除成功！", b.Html);
            // Deleting the class also removes its grandchild and the item: only the root class and
            // no items remain for the menu.
            Assert.Equal("1|0", _site.Sql("SELECT count(*),(SELECT count(*) FROM " + items + " WHERE MenuId=" + menu + ") FROM " + classes + " WHERE MenuId=" + menu));
        }

        [Fact]
        public void PostedRowsNeedTheRowsOwnRights()
        {
            string n = Unique(), menu = Menu(1), pages = Menu(0);
            // Rows are written straight to the database. Article classes root and sub each hold an
            // article, pages mine and other sit under top, and picture classes picSub and picOther
            // sit under picRoot with one picture each. Insert gives the new row id, used as the
            // parent of the next rows.
            string cls = "INSERT INTO ArticleClass (ParentId,ClassName,FileName,OrderId,MenuId,SiteLanguage) VALUES ({0},'{1}','{1}',1,{2},1)";
            string root = _site.Insert(string.Format(cls, 0, n + "r", menu)), sub = _site.Insert(string.Format(cls, root, n + "s", menu));
            string article = "INSERT INTO Article (ArticleClassId,Title,Author,AddTime,MenuId,SiteLanguage) VALUES ({0},'{1}','a','2020-01-01',{2},1)";
            string kept = _site.Insert(string.Format(article, root, n + "a", menu));
            _site.Sql(string.Format(article, sub, n + "b", menu));
            string page = "INSERT INTO SinglePage (ParentId,Title,FileName,OrderId,MenuId,SiteLanguage) VALUES ({0},'{1}','{1}',1,{2},1)";
            string top = _site.Insert(string.Format(page, 0, n + "t", pages));
            string mine = _site.Insert(string.Format(page, top, n + "m", pages)), other = _site.Insert(string.Format(page, top, n + "o", pages));
            string pics = Menu(2), picClass = "INSERT INTO PicClass (ParentId,ClassName,FileName,OrderId,MenuId,SiteLanguage) VALUES ({0},'{1}','{1}',1,{2},1)";
            string picRoot = _site.Insert(string.Format(picClass, 0, n + "pr", pics)), picSub = _site.Insert(string.Format(picClass, picRoot, n + "ps", pics));
            string picOther = _site.Insert(string.Format(picClass, picRoot, n + "po", pics)), pic = "INSERT INTO Pic (PicClassId,Title,AddTime,MenuId,SiteLanguage) VALUES ({0},'{1}','2020-01-01',{2},1)";
            string keptPic = _site.Insert(string.Format(pic, picSub, n + "pa", pics));
            _site.Sql(string.Format(pic, picOther, n + "pb", pics));
            // The manager n is given a rights text naming the page mine, the article class sub and
            // the picture class picOther.
            Browser b = _site.Manager(n, "0_" + mine + "_a,1_" + sub + "_a,2_" + picOther + "_a");
            b.Get("manage/Article.aspx?MenuId=" + menu);
            // Deleting the article in root, a class the rights don't name, is refused.
            Assert.Contains("您无此权限", b.Click(RowButton(b, n + "a", "DelBt")));
            b.Click(RowButton(b, n + "b", "EditBt"));
            // The edit form is opened on the article in sub, then EditId is posted as the id of
            // root's article. The posted row is the one checked, so the change is refused.
            Assert.Contains("您无此权限", b.Click("Save", "EditId", kept, "ArticleTitle", "changed"));
            b.Get("manage/ArticleClass.aspx");
            // The class sub itself can be neither deleted nor renamed.
            Assert.Contains("您无此权限", b.Click(RowButton(b, n + "s", "DelBt")));
            b.Click(RowButton(b, n + "s", "EditBt"));
            Assert.Contains("您无此权限", b.Click("UpdateBt", "ClassName", "renamed"));
            // Both articles remain, and sub keeps its name.
            Assert.Equal("2|" + n + "s", _site.Sql("SELECT count(*),(SELECT ClassName FROM ArticleClass WHERE ArticleClassId=" + sub + ") FROM Article WHERE Title LIKE '" + n + "%'"));
            b.Get("manage/PageChild.aspx?MenuId=" + pages);
            Assert.Contains("您无此权限", b.Click(RowButton(b, n + "o", "DelBt")));
            b.Click(RowButton(b, n + "m", "EditBt"));
            Assert.Contains("子栏目编辑成功", b.Click("Save", "PageTitle", n + "m2"));
            // Saving mine under its new title works, but posting other's id as EditId is refused.
            Assert.Contains("您无此权限", b.Click("Save", "EditId", other, "PageTitle", n + "o2", "FileName", n + "x"));
            // The three pages remain, with mine renamed and other unchanged.
            Assert.Equal("3|" + n + "m2|" + n + "o", _site.Sql("SELECT count(*),(SELECT Title FROM SinglePage WHERE SinglePageId=" + mine + "),(SELECT Title FROM SinglePage WHERE SinglePageId=" + other + ") FROM SinglePage WHERE MenuId=" + pages));
            b.Get("manage/Pic.aspx?MenuId=" + pics);
            // Pictures repeat the article checks: pa in picSub may not be deleted, and an edit
            // opened on pb in picOther cannot be turned onto keptPic through EditId.
            Assert.Contains("您无此权限", b.Click(RowButton(b, n + "pa", "DelBt")));
            b.Click(RowButton(b, n + "pb", "EditBt"));
            Assert.Contains("您无此权限", b.Click("Save", "EditId", keptPic, "PicTitle", "changed"));
            b.Get("manage/PicClass.aspx");
            // The picture class picSub can be neither deleted nor renamed.
            Assert.Contains("您无此权限", b.Click(RowButton(b, n + "ps", "DelBt")));
            b.Click(RowButton(b, n + "ps", "EditBt"));
            Assert.Contains("您无此权限", b.Click("UpdateBt", "ClassName", "renamed"));
            // Both pictures remain, picSub keeps its name and pa keeps its title.
            Assert.Equal("2|" + n + "ps|" + n + "pa", _site.Sql("SELECT count(*),(SELECT ClassName FROM PicClass WHERE PicClassId=" + picSub + "),(SELECT Title FROM Pic WHERE PicId=" + keptPic + ") FROM Pic WHERE MenuId=" + pics));
        }
    }
}
