/*
 * Drives the public guestbook, message list, member message, job list, job detail and résumé pages
 * through Browser, on menus written straight into the shared site database. The helpers insert a
 * menu together with its MessageConfig or JobConfig row and return the MenuId, and Message and Job
 * add rows beneath it. Each test gives its menus a file name no other test uses, then checks both
 * the HTML the site returns and the rows it stores. The site and its database come from the Site
 * collection's fixture and are shared by every test class in that collection.
 */
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>The public guestbook, job and résumé pages (issue 13) on type-4 and type-5 menus shaped as the back office writes them.</summary>
    [Collection("Site")]
    public class GuestbookJobTests
    {
        /// <summary>
        /// The fixture is shared across the Site collection, so rows left by other tests stay in
        /// the database. The unique g13 and j13 file names keep the tests apart.
        /// </summary>
        private readonly SiteFixture _site;

        public GuestbookJobTests(SiteFixture site)
        {
            _site = site;
        }

        // A type-4 menu and its MessageConfig row with the given extra columns (custom fields, Secrecy); gives the MenuId.
        private string Guestbook(string file, string columns = "", string values = "")
        {
            // The columns and values arguments start with a comma so they append to the lists. The
            // first last_insert_rowid is the new menu's id and the second is the config row's, and
            // the final SELECT maps that back to the MenuId.
            return _site.Sql($"INSERT INTO menu (MenuName,FileName,Attributer,SiteLanguage) VALUES ('{file}','{file}',4,1); " +
                $"INSERT INTO MessageConfig (MenuName,FileName,MenuId,SiteLanguage{columns}) VALUES ('{file}留言','{file}',last_insert_rowid(),1{values}); SELECT MenuId FROM MessageConfig WHERE MessageConfigId=last_insert_rowid();");
        }

        private void Message(string menu, string title, int audited, string answer = "", int member = 0)
        {
            // IsAnswer is 1 only when an answer is given. Field0 gets the title plus a suffix, so
            // each message's custom field value can be found in the page.
            _site.Sql($"INSERT INTO Message (MenuId,Title,MessageContent,AddIp,Answer,IsAnswer,IsAuditing,MemberId,Field0) VALUES ({menu},'{title}','{title}内容','127.0.0.1','{answer}',{(answer == "" ? 0 : 1)},{audited},{member},'{title}电话');");
        }

        // A type-5 menu and its JobConfig row; gives the MenuId.
        private string Jobs(string file, string resumeTemplate = "")
        {
            // Follows the same pattern as Guestbook, and also stores the optional résumé template
            // in JobConfig.
            return _site.Sql($"INSERT INTO menu (MenuName,FileName,Attributer,SiteLanguage) VALUES ('{file}','{file}',5,1); " +
                $"INSERT INTO JobConfig (MenuName,FileName,MenuId,SiteLanguage,ResumeContentTemplate) VALUES ('{file}招聘','{file}',last_insert_rowid(),1,'{resumeTemplate}'); SELECT MenuId FROM JobConfig WHERE JobConfigId=last_insert_rowid();");
        }

        private string Job(string menu, string title, string end, string content = "")
        {
            // Every job starts on 2024-01-01, so only the end date decides whether the public list
            // shows it. The new JobId is returned.
            return _site.Sql($"INSERT INTO Job (MenuId,Title,JobContent,StartTime,EndTime,SiteLanguage) VALUES ({menu},'{title}','{content}','2024-01-01 00:00:00','{end}',1); SELECT last_insert_rowid();");
        }

        /// <summary>
        /// Two custom fields. Field0 is required and must match a digits-only pattern, with its own
        /// error message; Field1 is optional.
        /// </summary>
        private const string PhoneField = ",FieldNum,Field0,Required0,RegularExpression0,RegularExpressionMsg0,Field1";
        private const string PhoneValues = ",2,'电话',1,'^[0-9]+$','电话只能是数字','地址'";

        [Fact]
        public void VisitorWritesAMessageWithTheCustomFields()
        {
            string menu = Guestbook("g13write", PhoneField, PhoneValues);
            Browser browser = new Browser(_site);
            string html = browser.Get("Message.aspx?FileName=g13write&Language=1");
            Assert.Contains("<span class=\"requiredLabel\">*</span>电话：", html);
            Assert.Contains("地址：", html);
            // The content contains a CRLF break, to check that it is stored with <br /> in its
            // place.
            html = browser.Click("SubmitButton", "MessageTitle", "g13标题", "MessageContent", "第一行\r\n第二行", "Field0", "13800001111", "Field1", "北京");
            Assert.Contains("留言已提交", html);
            // Sql joins the columns with "|". MemberId 0 shows the visitor was not signed in.
            Assert.Equal("g13标题|第一行<br />第二行|13800001111|北京|0", _site.Sql($"SELECT Title,MessageContent,Field0,Field1,MemberId FROM Message WHERE MenuId={menu};"));
        }

        [Fact]
        public void MissingRequiredFieldOrAFieldAgainstItsPatternIsRefused()
        {
            string menu = Guestbook("g13refuse", PhoneField, PhoneValues);
            Browser browser = new Browser(_site);
            browser.Get("Message.aspx?FileName=g13refuse&Language=1");
            // An empty Field0 fails the required check, and 138-0000 fails the digits-only pattern
            // because of its hyphen.
            Assert.DoesNotContain("留言已提交", browser.Click("SubmitButton", "MessageTitle", "t", "MessageContent", "c", "Field0", ""));
            Assert.DoesNotContain("留言已提交", browser.Click("SubmitButton", "MessageTitle", "t", "MessageContent", "c", "Field0", "138-0000"));
            Assert.Equal("0", _site.Sql($"SELECT count(*) FROM Message WHERE MenuId={menu};"));
            // The same form, posted with digits only, is accepted. This shows the two refusals
            // came from the field rules.
            Assert.Contains("留言已提交", browser.Click("SubmitButton", "MessageTitle", "t", "MessageContent", "c", "Field0", "1380000"));
        }

        [Fact]
        public void MessageListShowsMessagesAndAnswersAsSecrecySays()
        {
            // No Secrecy value is given, so even an unaudited message shows, along with its custom
            // field value and its answer.
            string all = Guestbook("g13all", ",FieldNum,Field0", ",1,'电话'");
            Message(all, "g13open", 0);
            Message(all, "g13answered", 1, "g13回复");
            Browser browser = new Browser(_site);
            string html = browser.Get("MessageList.aspx?FileName=g13all&Language=1");
            Assert.Contains("g13open内容", html);
            Assert.Contains("g13open电话", html);
            Assert.Contains("g13回复", html);
            string approved = Guestbook("g13approved", ",Secrecy", ",1");
            Message(approved, "g13hidden", 0);
            Message(approved, "g13shown", 1);
            // Adds ten audited rows after g13shown, which pushes g13shown off page one. Page 2
            // then holds it, but never the unaudited g13hidden.
            _site.Sql($"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<10) INSERT INTO Message (MenuId,Title,MessageContent,IsAuditing) SELECT {approved},'g13more','g13more内容',1 FROM n;");
            Assert.DoesNotContain("g13shown", browser.Get("MessageList.aspx?FileName=g13approved&Language=1"));
            html = browser.Get("MessageList.aspx?FileName=g13approved&Language=1&page=2");
            Assert.Contains("g13shown内容", html);
            Assert.DoesNotContain("g13hidden", html);
            // Secrecy 2 hides even an audited message and removes the list link from the writing
            // page.
            string none = Guestbook("g13none", ",Secrecy", ",2");
            Message(none, "g13secret", 1);
            Assert.DoesNotContain("g13secret", browser.Get("MessageList.aspx?FileName=g13none&Language=1"));
            Assert.DoesNotContain("留言列表", browser.Get("Message.aspx?FileName=g13none&Language=1"));
        }

        [Fact]
        public void MemberSeesOwnMessagesWithTheirAnswers()
        {
            string menu = Guestbook("g13member");
            // A member row with a stored password hash. The test signs in with the plain password
            // through the web service below.
            _site.Sql("INSERT INTO Member (MemberName,Password,RoleId,SiteLanguage) VALUES ('g13member','6FA59390F8AB99F68A106F057BAB1BA0',2,1);");
            Browser browser = new Browser(_site);
            Assert.Contains("请先登录", browser.Get("MemberMessage.aspx?Language=1"));
            // The browser keeps the login session, so the message posted next records this
            // member's id.
            Assert.Contains("true", browser.Json("WS_Member.asmx/Login", "{\"memberName\":\"g13member\",\"password\":\"member10\"}"));
            browser.Get("Message.aspx?FileName=g13member&Language=1");
            browser.Click("SubmitButton", "MessageTitle", "g13mine", "MessageContent", "g13mine内容");
            // This runs before the other member's message exists, so only the member's own message
            // gets the answer.
            _site.Sql($"UPDATE Message SET Answer='g13mine回复' WHERE MenuId={menu}; ");
            Message(menu, "g13others", 1, "", 99999);
            string html = browser.Get("MemberMessage.aspx?Language=1");
            Assert.Contains("g13mine内容", html);
            Assert.Contains("g13mine回复", html);
            Assert.DoesNotContain("g13others", html);
        }

        [Fact]
        public void JobListLeavesOutExpiredOpenings()
        {
            string menu = Jobs("j13list");
            Job(menu, "j13open", "2099-12-31 00:00:00");
            Job(menu, "j13expired", "2020-01-01 00:00:00");
            // Ten more open jobs, ending 1 to 10 days before 2098-01-01, push the list past one
            // page; j13no10 ends earliest of them.
            _site.Sql($"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<10) INSERT INTO Job (MenuId,Title,StartTime,EndTime,SiteLanguage) SELECT {menu},'j13no'||i,'2024-01-01 00:00:00',datetime('2098-01-01','-'||i||' days'),1 FROM n;");
            Browser browser = new Browser(_site);
            string html = browser.Get("Job.aspx?FileName=j13list&Language=1");
            Assert.Contains("j13open</a>", html);
            // Dates appear without their time part.
            Assert.Contains("2024-01-01 至 2099-12-31", html);
            Assert.DoesNotContain("j13expired", html);
            Assert.DoesNotContain("j13no10<", html);
            Assert.Contains("j13no10</a>", browser.Get("Job.aspx?FileName=j13list&Language=1&page=2"));
            // Html is the last page fetched, which is page 2 here.
            Assert.DoesNotContain("j13open", browser.Html);
        }

        [Fact]
        public void JobDetailFillsTheTemplatePlaceholders()
        {
            // The $JobName$, $StartTime$ and $EndTime$ placeholders in the job content are
            // replaced by the title and by the dates without their time.
            string id = Job(Jobs("j13detail"), "j13程序员", "2099-12-31 00:00:00", "<p>$JobName$：$StartTime$ 至 $EndTime$</p>");
            string html = new Browser(_site).Get($"JobDetail.aspx?FileName=j13detail&Id={id}&Language=1");
            Assert.Contains("<p>j13程序员：2024-01-01 至 2099-12-31</p>", html);
            // The apply button's script leads to Resume.aspx with the job id, file name and
            // language, HTML-encoded inside the attribute.
            Assert.Contains($"window.location=&#39;Resume.aspx?id={id}&amp;FileName=j13detail&amp;Language=1&#39;", html);
        }

        [Fact]
        public void VisitorSendsAResumeStartingFromTheTemplate()
        {
            string menu = Jobs("j13resume", "<p>学历：</p>");
            string id = Job(menu, "j13会计", "2099-12-31 00:00:00");
            Browser browser = new Browser(_site);
            string html = browser.Get($"Resume.aspx?id={id}&FileName=j13resume&Language=1");
            // The textarea starts with the menu's résumé template, HTML-encoded.
            Assert.Contains("&lt;p&gt;学历：&lt;/p&gt;</textarea>", html);
            Assert.Contains("您应聘的职位：j13会计", html);
            Assert.Contains("简历已提交", browser.Click("ResumeSave", "FullName", "王五", "ResumeContent", "<p>学历：本科</p>"));
            // Content is stored exactly as posted, markup included, and the job title is copied
            // onto the résumé row.
            Assert.Equal("j13会计|王五|<p>学历：本科</p>|1", _site.Sql($"SELECT JobTitle,FullName,ResumeContent,SiteLanguage FROM Resume WHERE MenuId={menu};"));
            Browser admin = new Browser(_site);
            admin.SignIn("admin", "admin");
            // A separate admin session sees the résumé in the back office list for that menu.
            Assert.Contains("王五", admin.Get("manage/ResumeList.aspx?MenuId=" + menu));
        }
    }
}
