/*
 * Exercises the back office pages for messages, jobs, job settings and résumés on menus created by
 * each test. Menu writes a menu of type 4 or 5 with its config row straight into the database, and
 * Message adds messages beneath it. Each test then signs in through the fixture, either as admin
 * or as a manager with a given right string. It drives the pages with Browser clicks and
 * post-backs, and confirms every result both in the returned HTML and in the rows read back with
 * Sql. The permission tests check that disabled buttons are also refused on the server.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>The back office's guestbook, job, job settings and résumé pages on the test's own menus.</summary>
    [Collection("Site")]
    public class JobMessageTests
    {
        private readonly SiteFixture _site;

        public JobMessageTests(SiteFixture site)
        {
            _site = site;
        }

        // A type-4 (guestbook, with two custom fields) or type-5 (jobs) menu of language 1 with its config row; gives its MenuId.
        private string Menu(int type, string file, string jobTemplate = "")
        {
            // The menu id is read back first because the config row needs it.
            string id = _site.Sql(string.Format("INSERT INTO menu(MenuName,FileName,Attributer,SiteLanguage) VALUES('{0}','{0}',{1},1); SELECT last_insert_rowid();", file, type));
            // Type 4 gets two custom fields, a phone and an address field. Any other type gets a
            // JobConfig whose job content template is jobTemplate.
            _site.Sql(type == 4
                ? string.Format("INSERT INTO MessageConfig(MenuId,MenuName,FileName,SiteLanguage,FieldNum,Field0,Field1) VALUES({0},'{1}','{1}',1,2,'电话','地址');", id, file)
                : string.Format("INSERT INTO JobConfig(MenuId,MenuName,FileName,SiteLanguage,JobContentTemplate) VALUES({0},'{1}','{1}',1,'{2}');", id, file, jobTemplate));
            return id;
        }

        private string Message(string menu, string title, int answered, int member = 0)
        {
            // Every message carries the same phone number in Field0, and member 0 means a guest.
            // The new MessageId is returned.
            return _site.Sql(string.Format("INSERT INTO Message(MenuId,Title,MessageContent,AddIp,IsAnswer,MemberId,Field0) VALUES({0},'{1}','{1} body','127.0.0.1',{2},{3},'13800001111'); SELECT last_insert_rowid();", menu, title, answered, member));
        }

        [Fact]
        public void ManagerReadsAnswersAndDeletesAMessage()
        {
            string menu = Menu(4, "msg_read"), id = Message(menu, "msg_read_title", 0, 7);
            Browser b = _site.Admin();
            Assert.Contains("msg_read_title", b.Get("manage/MessageList.aspx?MenuId=" + menu));
            // The edit page shows the custom field label and value, the sender as member 7 and the
            // unanswered state.
            string page = b.Click("EditBt");
            Assert.Contains("电话", page);
            Assert.Contains("13800001111", page);
            Assert.Contains("会员 [ID:7]", page);
            Assert.Contains("未回复", page);
            Assert.Contains("反馈回复成功", b.Click("Edit", "Answer", "msg_read_answer"));
            // Answering also marks the message as audited, so both flags read 1.
            Assert.Equal("1|1|msg_read_answer", _site.Sql("SELECT IsAnswer,IsAuditing,Answer FROM Message WHERE MessageId=" + id));
            Assert.Contains("反馈删除成功", b.Click("DelBt"));
            Assert.Equal("0", _site.Sql("SELECT COUNT(*) FROM Message WHERE MenuId=" + menu));
        }

        [Fact]
        public void TheSenderLinksToTheMemberPageForAMembersMessageOnly()
        {
            string menu = Menu(4, "msg_sender");
            Message(menu, "msg_sender_member", 0, 7);
            Message(menu, "msg_sender_guest", 1);
            Browser b = _site.Admin();
            b.Get("manage/MessageList.aspx?MenuId=" + menu);
            // The member's message links to Member.aspx. The guest's message is opened from the
            // second Edit button found in the list HTML, and shows the guest label in a link
            // without an href.
            Assert.Matches("href=\"Member.aspx\"[^>]*>会员 \\[ID:7\\]</a>", b.Click("EditBt"));
            Assert.Matches("<a id=\"[^\"]*MemberHyperLink\">游客</a>", b.Click(Regex.Matches(b.Html, "name=\"([^\"]*EditBt)\"")[1].Groups[1].Value));
        }

        [Fact]
        public void MessageSearchFiltersByAnswerAndKeyword()
        {
            string menu = Menu(4, "msg_search");
            Message(menu, "msg_search_answered", 1);
            Message(menu, "msg_search_open", 0);
            Browser b = _site.Admin();
            b.Get("manage/MessageList.aspx?MenuId=" + menu);
            // IsAnswerList 1 keeps only answered messages.
            string page = b.Click("SearchBt", "IsAnswerList", "1");
            Assert.Contains("msg_search_answered", page);
            Assert.DoesNotContain("msg_search_open", page);
            // The upper-case keyword matches the open message's body, "msg_search_open body",
            // regardless of case; the answered message's body does not contain it.
            page = b.Click("SearchBt", "IsAnswerList", "10", "MessageTitleKey", "OPEN BODY");
            Assert.Contains("msg_search_open", page);
            Assert.DoesNotContain("msg_search_answered", page);
        }

        [Fact]
        public void AuditorMayApproveButNotAnswerOrDeleteMessages()
        {
            string menu = Menu(4, "msg_rights"), id = Message(menu, "msg_rights_title", 0);
            // A manager whose only right string is built from type 4, this menu's id and c.
            Browser b = _site.Manager("msg_auditor", "4_" + menu + "_c");
            string list = b.Get("manage/MessageList.aspx?MenuId=" + menu);
            Assert.Matches("name=\"[^\"]*DelBt\"[^>]*disabled", list);
            Assert.DoesNotMatch("name=\"[^\"]*EditBt\"[^>]*disabled", list);
            // The \$Edit pattern matches the answer button's name ending rather than EditBt. The
            // auditor can open the message, but the answer button is disabled.
            Assert.Matches("name=\"[^\"]*\\$Edit\"[^>]*disabled", b.Click("EditBt"));
            Assert.Contains("审核成功", b.PostBack("ctl00$MidContent$AuditingLinkButton", ""));
            // Approval sets IsAuditing and leaves the message unanswered.
            Assert.Equal("1|0", _site.Sql("SELECT IsAuditing,IsAnswer FROM Message WHERE MessageId=" + id));
        }

        [Fact]
        public void ManagerAddsEditsSearchesAndDeletesJobs()
        {
            string menu = Menu(5, "job_list", "job_list_template");
            Browser b = _site.Admin();
            // The menu's job content template appears on the list page. A job added without
            // touching the content keeps it, as the next check shows.
            Assert.Contains("job_list_template", b.Get("manage/JobList.aspx?MenuId=" + menu));
            Assert.Contains("职位添加成功", b.Click("Save", "JobTitle", "job_list_a", "EndTime", "2030-1-2"));
            // The loose date 2030-1-2 is stored as a full date and time.
            Assert.Equal("job_list_a|job_list_template|2030-01-02 00:00:00", _site.Sql("SELECT Title,JobContent,EndTime FROM Job WHERE MenuId=" + menu));
            Assert.Contains("value=\"job_list_a\"", b.Click("EditBt"));
            Assert.Contains("职位更新成功", b.Click("Save", "JobTitle", "job_list_b"));
            // Only the title is posted, and EndTime is left as it was.
            Assert.Equal("job_list_b|2030-01-02 00:00:00", _site.Sql("SELECT Title,EndTime FROM Job WHERE MenuId=" + menu));
            Assert.DoesNotContain("<td>job_list_b</td>", b.Click("SearchBt", "SearchKey", "nothing_like_it"));
            // The search finds job_list_b even though the keyword is in upper case.
            Assert.Contains("<td>job_list_b</td>", b.Click("SearchBt", "SearchKey", "LIST_B"));
            Assert.Contains("职位删除成功", b.Click("DelBt"));
            Assert.Equal("0", _site.Sql("SELECT COUNT(*) FROM Job WHERE MenuId=" + menu));
        }

        [Fact]
        public void JobWithABadDateIsNotSaved()
        {
            string menu = Menu(5, "job_date");
            Browser b = _site.Admin();
            b.Get("manage/JobList.aspx?MenuId=" + menu);
            // A date that does not parse is reported and nothing is inserted.
            Assert.Contains("日期格式不正确", b.Click("Save", "JobTitle", "job_date_a", "EndTime", "not a date"));
            Assert.Equal("0", _site.Sql("SELECT COUNT(*) FROM Job WHERE MenuId=" + menu));
        }

        [Fact]
        public void EmptyJobTemplatesAreFilledFromTheEditorTemplatesAndSaved()
        {
            string menu = Menu(5, "job_config");
            Browser b = _site.Admin();
            // Merely opening the settings page fills both empty templates from the editor
            // templates and saves them, as the SELECT that follows shows.
            Assert.Contains("毕业院校", b.Get("manage/Job.aspx?MenuId=" + menu));
            Assert.Equal("1|1", _site.Sql("SELECT JobContentTemplate LIKE '%职位名称%', ResumeContentTemplate LIKE '%毕业院校%' FROM JobConfig WHERE MenuId=" + menu));
            Assert.Contains("栏目配置更新成功", b.Click("Save", "JobContentTemplate", "<p>job_config_mine</p>"));
            Assert.Equal("<p>job_config_mine</p>", _site.Sql("SELECT JobContentTemplate FROM JobConfig WHERE MenuId=" + menu));
        }

        [Fact]
        public void JobEditorMayEditJobsAndRemarkResumesOnly()
        {
            string menu = Menu(5, "job_rights", "x");
            _site.Sql(string.Format("INSERT INTO Job(MenuId,Title) VALUES({0},'job_rights_a'); INSERT INTO Resume(MenuId,JobTitle,FullName) VALUES({0},'job_rights_a','someone');", menu));
            // The right string holds the b and e letters for type 5 on this menu. The asserts show
            // that these allow editing a job and a résumé, but not the settings, adding or
            // deleting.
            Browser b = _site.Manager("job_editor", string.Format("5_{0}_b,5_{0}_e", menu));
            string page = b.Get("manage/Job.aspx?MenuId=" + menu);
            Assert.Matches("name=\"[^\"]*\\$Save\"[^>]*disabled", page);
            // Posting past the disabled button is refused on the server as well, so the template
            // stays x.
            Assert.Contains("您无此权限", b.Click("Save", "JobContentTemplate", "y"));
            Assert.Equal("x", _site.Sql("SELECT JobContentTemplate FROM JobConfig WHERE MenuId=" + menu));
            page = b.Get("manage/JobList.aspx");
            Assert.Matches("name=\"[^\"]*\\$Save\"[^>]*disabled", page);
            Assert.Matches("name=\"[^\"]*AddBt\"[^>]*disabled", page);
            Assert.Matches("name=\"[^\"]*DelBt\"[^>]*disabled", page);
            Assert.DoesNotMatch("name=\"[^\"]*EditBt\"[^>]*disabled", page);
            // Adding a job is refused in the same way.
            Assert.Contains("您无此权限", b.Click("Save", "JobTitle", "job_rights_b", "StartTime", "2020-01-01", "EndTime", "2030-01-01"));
            Assert.Contains("您无此权限", b.Click("DelBt"));
            b.Click("EditBt");
            Assert.Contains("职位更新成功", b.Click("Save", "JobTitle", "job_rights_c"));
            // Only one row remains, and it is renamed: no job was added and none was deleted.
            Assert.Equal("job_rights_c", _site.Sql("SELECT group_concat(Title) FROM Job WHERE MenuId=" + menu));
            page = b.Get("manage/ResumeList.aspx");
            Assert.Matches("name=\"[^\"]*DelBt\"[^>]*disabled", page);
            Assert.DoesNotMatch("name=\"[^\"]*EditBt\"[^>]*disabled", page);
        }

        [Fact]
        public void ManagerSearchesReadsRemarksAndDeletesResumes()
        {
            string menu = Menu(5, "resume_list");
            string id = _site.Sql(string.Format("INSERT INTO Resume(MenuId,JobTitle,FullName,ResumeContent,Remark) VALUES({0},'resume_job','resume_person','<p>resume_body</p>','call back'); SELECT last_insert_rowid();", menu));
            Browser b = _site.Admin();
            b.Get("manage/ResumeList.aspx?MenuId=" + menu);
            Assert.DoesNotContain("resume_person", b.Click("SearchBt", "ResumeTitleKey", "nothing_like_it"));
            // The keyword matches the résumé content regardless of case.
            Assert.Contains("resume_person", b.Click("SearchBt", "ResumeTitleKey", "RESUME_BODY"));
            string page = b.Click("EditBt");
            // The edit page shows the content HTML-encoded rather than as markup.
            Assert.Contains("&lt;p&gt;resume_body&lt;/p&gt;", page);
            Assert.Contains("简历备注修改成功", b.Click("Edit", "Remark", "resume_remark"));
            Assert.Equal("resume_remark", _site.Sql("SELECT Remark FROM Resume WHERE ResumeId=" + id));
            Assert.Contains("简历删除成功", b.Click("DelBt"));
            Assert.Equal("0", _site.Sql("SELECT COUNT(*) FROM Resume WHERE MenuId=" + menu));
        }
    }
}
