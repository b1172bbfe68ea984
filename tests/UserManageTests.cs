/*
 * Tests the back-office pages for managers, manager groups, member groups and members on the
 * shared site. Helpers make unique names and insert managers, menus and article classes straight
 * into the database, so each test owns its rows. Tests check the page messages and the stored
 * rows, and some sign in as the manager they set up to see which menus and buttons the group's
 * rights allow. The rights tests use a manager with no rights and expect "您无此权限" with every row
 * left as it was.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>Back office: managers, manager groups, member groups and members.</summary>
    [Collection("Site")]
    public class UserManageTests
    {
        private const string AdminMD5 = "218F60A4646382DF68F2993D74C3FB8C"; // the password "admin"
        /// <summary>
        /// The collection's single SiteFixture, shared with the other test classes.
        /// </summary>
        private readonly SiteFixture _site;

        public UserManageTests(SiteFixture site)
        {
            _site = site;
        }

        private static string Unique(string prefix)
        {
            // For example Unique("m") gives "m" followed by the first eight hex digits of a new
            // GUID.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // The full name of a button in the grid row that shows the text.
        private static string RowButton(Browser b, string text, string button)
        {
            // Unlike InRow, this matches only bare "<tr>" rows and needs the text as a whole cell
            // content between > and <; a row without the button yields an empty name.
            foreach (Match row in Regex.Matches(b.Html, "<tr>.*?</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(">" + text + "<"))
                    return Regex.Match(row.Value, "name=\"([^\"]*\\$" + button + ")\"").Groups[1].Value;
            throw new Exception(text + " is not listed");
        }

        private string Manager(string roleId, string loginUrl)
        {
            string name = Unique("m");
            // Inserts a manager with the AdminMD5 password, whose pen name is the login name and
            // whose RoleId is the given id wrapped in commas.
            _site.Sql(string.Format("INSERT INTO manager (ManagerName,Password,PenName,RoleId,LoginUrl) VALUES ('{0}','{1}','{0}',',{2},','{3}');", name, AdminMD5, roleId, loginUrl));
            return name;
        }

        private string ArticleClass(string encrypt)
        {
            string file = Unique("c");
            // Makes an article-type menu with the given Encrypt flag and a top-level class under
            // it; the class id is read back by its unique file name.
            _site.Sql(string.Format("INSERT INTO menu (MenuName,FileName,Attributer,Encrypt,SiteLanguage) VALUES ('{0}','{0}',1,{1},1);" +
                "INSERT INTO articleClass (ClassName,FileName,ParentId,MenuId,SiteLanguage) VALUES ('{0}','{0}',0,last_insert_rowid(),1);", file, encrypt));
            return _site.Sql(string.Format("SELECT ArticleClassId FROM articleClass WHERE FileName='{0}';", file));
        }

        [Fact]
        public void AddedManagerSignsInToHisStartPage()
        {
            string name = Unique("n");
            Browser admin = _site.Admin("Manager.aspx");
            // ManagerRoleCheckBoxList$0 ticks the first listed group for the new manager.
            admin.Click("Save", "ManagerName", name, "Password", "pw1", "PenName", "笔名", "LoginUrl", "Member.aspx", "ManagerRoleCheckBoxList$0", "on");
            Assert.Contains("管理员添加成功！", admin.Html);

            Browser manager = new Browser(_site);
            manager.SignIn(name, "pw1");
            // Signing in lands on the LoginUrl that was set for the manager.
            Assert.EndsWith("/manage/Member.aspx", manager.Address.AbsolutePath);
            Assert.Contains(name + "&nbsp;您好！", manager.Html);
        }

        [Fact]
        public void ADuplicateManagerNameIsRefused()
        {
            Browser admin = _site.Admin("Manager.aspx");
            // A case-insensitive duplicate of the existing admin name must be refused.
            admin.Click("Save", "ManagerName", "ADMIN", "Password", "pw", "PenName", "x");
            Assert.Contains("此登录名已存在", admin.Html);
            // SQLite's LIKE ignores ASCII case, so a count of 1 means no second "admin" was
            // stored.
            Assert.Equal("1", _site.Sql("SELECT count(*) FROM manager WHERE ManagerName LIKE 'admin';"));
        }

        [Fact]
        public void EditingWithoutAPasswordKeepsItAndDeleteRemovesTheManager()
        {
            string name = Manager("1", "");
            Browser admin = _site.Admin("Manager.aspx");
            admin.Click(RowButton(admin, name, "EditBt"));
            // The pen name textbox is the input whose value is the manager's name, because the
            // helper set the pen name equal to the name.
            string penName = Regex.Match(admin.Html, "<input[^>]*value=\"" + name + "\"[^>]*name=\"([^\"]+)\"").Groups[1].Value;
            admin.Click("UpdateBt", penName, "新笔名", "ChangePassword", "");
            Assert.Contains("管理员 " + name + " 的信息修改成功!", admin.Html);
            // An empty ChangePassword keeps the stored hash.
            Assert.Equal("新笔名|" + AdminMD5, _site.Sql(string.Format("SELECT PenName,Password FROM manager WHERE ManagerName='{0}';", name)));

            admin.Click(RowButton(admin, name, "DelBt"));
            Assert.Contains("管理员删除成功！", admin.Html);
            Assert.Equal("0", _site.Sql(string.Format("SELECT count(*) FROM manager WHERE ManagerName='{0}';", name)));
        }

        [Fact]
        public void GroupsChangedInAManagersRowAreStored()
        {
            string roleId = _site.Insert(string.Format("INSERT INTO managerRole (Title,SiteLanguage) VALUES ('{0}',1)", Unique("g")));
            string name = Manager("1", "");
            Browser admin = _site.Admin("Manager.aspx");
            admin.Click(RowButton(admin, name, "EditBt"));
            // The group checkbox list shares the row's name prefix with ChangePassword, so its
            // name is derived from that field's full name.
            string list = admin.Name("ChangePassword").Replace("ChangePassword", "ManagerRoleIdList$");
            admin.Html = admin.Html.Replace(list + "0\" checked=\"checked\"", list + "0\""); // untick group 1
            // The new group's index in the list is the number of language-1 groups with a smaller
            // id; for example, with groups 1 and 2 before it, it is item 2, posted with the group
            // id as its value.
            admin.Click("UpdateBt", list + _site.Sql("SELECT count(*) FROM managerRole WHERE SiteLanguage=1 AND RoleId<" + roleId), roleId, "ChangePassword", "");
            // Only the new group is stored, comma-wrapped, so group 1 was really unticked.
            Assert.Equal("," + roleId + ",", _site.Sql(string.Format("SELECT RoleId FROM manager WHERE ManagerName='{0}';", name)));
        }

        [Fact]
        public void AGroupsTickedRightsAreWhatItsManagerIsAllowed()
        {
            string classId = ArticleClass("0"), title = Unique("g");
            Browser admin = _site.Admin("ManagerRole.aspx");
            admin.Click("AddRole", "AddRoleTitle", title);
            Assert.Contains("管理员组添加成功！", admin.Html);
            admin.Click(RowButton(admin, title, "EditBt"));
            // Finds a tree node's checkbox id from the node's script arguments, appending the
            // number pair that precedes the node's page value.
            Func<string, string> box = value => "ctl00_MidContent_HouTaiTreeView_cs_" + Regex.Match(admin.Html, "&#39;([0-9_]+)&#39;,&#39;" + value + "&#39;").Groups[1].Value;
            string manager = box("C_Manager.aspx");
            // Ticks three tree nodes, the first child of C_Manager.aspx, and an article-class
            // right in the form 1_<classId>_a.
            admin.Click("Save", box("A_SystemManage.aspx"), "on", box("B_UserManage.aspx"), "on", manager, "on", manager + "_0", "on", "checkbox1", "1_" + classId + "_a");
            Assert.Contains("管理员组权限定义成功！", admin.Html);
            // The saved class right is ticked when the page is shown again.
            Assert.Contains("value=\"1_" + classId + "_a\" checked=\"checked\"", admin.Html);

            string roleId = _site.Sql(string.Format("SELECT RoleId FROM managerRole WHERE Title='{0}';", title));
            Browser b = new Browser(_site);
            // The manager's start page is Manager.aspx, so the checks below look at that page.
            b.SignIn(Manager(roleId, "Manager.aspx"), "admin");
            Assert.EndsWith("/manage/Manager.aspx", b.Address.AbsolutePath);
            Assert.Contains("<a href=\"Manager.aspx\">管理员</a>", b.Html); // C_Manager.aspx
            Assert.DoesNotContain("ManagerRole.aspx", b.Html);
            Assert.DoesNotContain("系统设置", b.Html);
            Assert.DoesNotContain("Article.aspx?MenuId=", b.Html); // no A_ContentManage.aspx
            Assert.DoesNotMatch("name=\"ctl00\\$MidContent\\$Save\"[^>]*disabled", b.Html); // D_Manager.aspx_a
            Assert.Matches("name=\"[^\"]*EditBt\"[^>]*disabled", b.Html); // no D_Manager.aspx_b
        }

        [Fact]
        public void AManagerGroupStillInUseIsNotDeleted()
        {
            string title = Unique("g");
            _site.Sql(string.Format("INSERT INTO managerRole (Title,SiteLanguage) VALUES ('{0}',1);", title));
            string roleId = _site.Sql(string.Format("SELECT RoleId FROM managerRole WHERE Title='{0}';", title));
            string name = Manager(roleId, "");
            // The release puts the manager back in group 1, which frees the new group for
            // deletion.
            DeleteGroupInUse("ManagerRole.aspx", "managerRole", title, "组删除出错：还有管理员属于此组",
                string.Format("UPDATE manager SET RoleId=',1,' WHERE ManagerName='{0}';", name));
        }

        // Deleting the group is refused while it is in use, and done once the release SQL has run.
        private void DeleteGroupInUse(string page, string table, string title, string refused, string release)
        {
            Browser admin = _site.Admin(page);
            // The first delete must be refused while something still belongs to the group.
            admin.Click(RowButton(admin, title, "DelBt"));
            Assert.Contains(refused, admin.Html);
            _site.Sql(release);
            admin.Click(RowButton(admin, title, "DelBt"));
            Assert.Contains("组删除成功！", admin.Html);
            // After release, the group row itself must be gone.
            Assert.Equal("0", _site.Sql(string.Format("SELECT count(*) FROM {0} WHERE Title='{1}';", table, title)));
        }

        [Fact]
        public void AMemberGroupsRightsAreSavedFromItsTree()
        {
            string classId = ArticleClass("1"), title = Unique("r");
            Browser admin = _site.Admin("MemberRole.aspx");
            admin.Click("AddRole", "AddRoleTitle", title);
            Assert.Contains("会员组添加成功！", admin.Html);
            admin.Click(RowButton(admin, title, "EditBt"));
            // checkbox2 carries member-group rights; here the b right of the new encrypted class
            // is ticked.
            admin.Click("Save", "checkbox2", "1_" + classId + "_b");
            Assert.Contains("会员组权限定义成功！", admin.Html);
            Assert.Contains("value=\"1_" + classId + "_b\" checked=\"checked\"", admin.Html);
            // Rights are stored as a comma-terminated list.
            Assert.Equal("1_" + classId + "_b,", _site.Sql(string.Format("SELECT RoleList FROM memberRole WHERE Title='{0}';", title)));
        }

        [Fact]
        public void AMemberGroupWithMembersIsNotDeleted()
        {
            string title = Unique("r"), name = Unique("u");
            // The member joins the new group through last_insert_rowid of the group insert.
            _site.Sql(string.Format("INSERT INTO memberRole (Title,SiteLanguage) VALUES ('{0}',1);" +
                "INSERT INTO Member (MemberName,Password,SiteLanguage,RoleId) VALUES ('{1}','{2}',1,last_insert_rowid());", title, name, AdminMD5));
            DeleteGroupInUse("MemberRole.aspx", "memberRole", title, "组删除出错：还有会员属于此组",
                string.Format("DELETE FROM Member WHERE MemberName='{0}';", name));
        }

        [Fact]
        public void TheVisitorsGroupIsNotDeleted()
        {
            Browser admin = _site.Admin("MemberRole.aspx");
            // The 游客 group is the visitors group that is configured as a special group.
            admin.Click(RowButton(admin, "游客", "DelBt"));
            Assert.Contains("此组被设置为“未登录会员组”或“会员注册默认组”", admin.Html);
            // Group 1 is still present after the refused delete.
            Assert.Equal("1", _site.Sql("SELECT count(*) FROM memberRole WHERE RoleId=1;"));
        }

        [Fact]
        public void ManagerSearchesPagesEditsAndDeletesMembers()
        {
            string prefix = Unique("u");
            // Eleven members, prefix0 to prefix10, all in group 2, give one full page and one row
            // on a second page.
            for (int i = 0; i < 11; i++)
                _site.Sql(string.Format("INSERT INTO Member (MemberName,Password,FullName,SiteLanguage,RoleId) VALUES ('{0}{1}','{2}','',1,2);", prefix, i, AdminMD5));
            Browser admin = _site.Admin("Member.aspx");
            admin.Click("SearchBt", "MemberNameKey", prefix);
            // The first page shows ten names under the prefix.
            Assert.Equal(10, Regex.Matches(admin.Html, ">" + prefix).Count);
            admin.PostBack("ctl00$MidContent$MemberList", "Page$2");
            Assert.Single(Regex.Matches(admin.Html, ">" + prefix));

            // The member shown on the second page is the one edited and deleted.
            string name = Regex.Match(admin.Html, ">(" + prefix + "[0-9]+)<").Groups[1].Value;
            admin.Click(RowButton(admin, name, "EditBt"));
            // An empty PassWord leaves the stored hash unchanged while FullName is updated.
            admin.Click("Save", "FullName", "张三", "PassWord", "");
            Assert.Contains("会员资料更新成功！", admin.Html);
            Assert.Equal("张三|" + AdminMD5 + "|2", _site.Sql(string.Format("SELECT FullName,Password,RoleId FROM Member WHERE MemberName='{0}';", name)));
            admin.Click("Save", "PassWord", "pw2", "RoleList", "1");
            // A new password is stored as Function.MD5 of the posted text, and RoleList moves the
            // member to group 1.
            Assert.Equal(PelsaVio.Web.Function.MD5("pw2") + "|1", _site.Sql(string.Format("SELECT Password,RoleId FROM Member WHERE MemberName='{0}';", name)));

            admin.Click(RowButton(admin, name, "DelBt"));
            Assert.Contains("会员删除成功！", admin.Html);
            Assert.Equal("0", _site.Sql(string.Format("SELECT count(*) FROM Member WHERE MemberName='{0}';", name)));
        }

        [Fact]
        public void PostedMemberAndGroupChangesNeedTheRights()
        {
            string name = Unique("u"), title = Unique("g");
            // A member, plus a manager group holding RoleList "x" and not admin, gives the
            // no-rights manager targets.
            _site.Sql(string.Format("INSERT INTO Member (MemberName,Password,FullName,SiteLanguage,RoleId) VALUES ('{0}','{1}','',1,2);" +
                "INSERT INTO managerRole (Title,RoleList,IsAdmin,SiteLanguage,AddTime) VALUES ('{2}','x',0,1,'2000-01-01');", name, AdminMD5, title));
            Browser b = _site.Manager(Unique("m"), "");
            b.Get("manage/Member.aspx");
            b.Click("SearchBt", "MemberNameKey", name);
            Assert.Contains("您无此权限", b.Click(RowButton(b, name, "DelBt")));
            b.Click(RowButton(b, name, "EditBt"));
            Assert.Contains("您无此权限", b.Click("Save", "FullName", "张三", "PassWord", "pw2"));
            // "1|" means the member still exists with an empty FullName.
            Assert.Equal("1|", _site.Sql(string.Format("SELECT count(*),max(FullName) FROM Member WHERE MemberName='{0}';", name)));
            b.Get("manage/ManagerRole.aspx");
            b.Click(RowButton(b, title, "EditBt"));
            // Trying to make the group admin with a new right must be refused.
            Assert.Contains("您无此权限", b.Click("Save", "IsAdmin", "on", "checkbox1", "D_ManagerRole.aspx_b"));
            Assert.Contains("您无此权限", b.Click(RowButton(b, title, "DelBt")));
            Assert.Contains("您无此权限", b.Click("AddRole", "AddRoleTitle", title + "x"));
            // RoleList, IsAdmin and the count under the title prefix are unchanged, so neither the
            // edit nor the added group went through.
            Assert.Equal("x|0|1", _site.Sql(string.Format("SELECT RoleList,IsAdmin,(SELECT count(*) FROM managerRole WHERE Title LIKE '{0}%') FROM managerRole WHERE Title='{0}';", title)));
        }

        [Fact]
        public void PostedManagerAndMemberGroupChangesNeedTheRights()
        {
            string name = Manager("1", ""), title = Unique("r");
            _site.Sql(string.Format("INSERT INTO memberRole (Title,RoleList,SiteLanguage,AddTime) VALUES ('{0}','x',1,'2000-01-01');", title));
            Browser b = _site.Manager(Unique("m"), "");
            b.Get("manage/Manager.aspx");
            b.Click(RowButton(b, name, "EditBt"));
            // A password change in the manager's edit row is refused.
            Assert.Contains("您无此权限", b.Click("UpdateBt", "ChangePassword", "pw2"));
            b.Get("manage/Manager.aspx");
            Assert.Contains("您无此权限", b.Click("Save", "ManagerName", name + "x", "Password", "pw", "PenName", "x"));
            Assert.Contains("您无此权限", b.Click(RowButton(b, name, "DelBt")));
            // The password is still AdminMD5, and no second manager was added under the name.
            Assert.Equal(AdminMD5 + "|1", _site.Sql(string.Format("SELECT Password,(SELECT count(*) FROM manager WHERE ManagerName LIKE '{0}%') FROM manager WHERE ManagerName='{0}';", name)));
            b.Get("manage/MemberRole.aspx");
            b.Click(RowButton(b, title, "EditBt"));
            Assert.Contains("您无此权限", b.Click("Save", "checkbox2", "1_1_b"));
            Assert.Contains("您无此权限", b.Click("AddRole", "AddRoleTitle", title + "x"));
            Assert.Contains("您无此权限", b.Click(RowButton(b, title, "DelBt")));
            // The member group keeps its RoleList, and no extra group was added.
            Assert.Equal("x|1", _site.Sql(string.Format("SELECT RoleList,(SELECT count(*) FROM memberRole WHERE Title LIKE '{0}%') FROM memberRole WHERE Title='{0}';", title)));
        }
    }
}
