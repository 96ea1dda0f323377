/*
 * Drives chapter practice and notices end to end through the site's pages and handlers. An admin
 * client sets up the data and a member client uses it. The chapter test builds two chapter
 * categories, adds a two-question paper and binds it to one chapter. It then answers one question
 * right and one wrong, and checks the per-chapter counts, the wrong-answer review, the
 * smart-question filter and the app's chapter feed. The notice test writes notice rows straight
 * into the database, one addressed to a single user and one to all users, and checks which lists
 * show each.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>章节练习与错题本, 通知公告: 都通过站点的页面和 handler</summary>
    [Collection("Site")]
    public class ChapterNoticeTests
    {
        /// <summary>
        /// Injected by xUnit; it gives the tests new clients, new members and direct row writes
        /// against the site under test.
        /// </summary>
        private readonly SiteFixture site;
        public ChapterNoticeTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void ChapterPractice_WrongAnswerGoesToTheWrongAnswerBook_SmartQuestionsFilterByType()
        {
            // The admin creates the chapters and questions, and a separate member later answers
            // them, so the answer statistics belong only to that member.
            var admin = site.NewClient(); admin.LoginAdmin();
            // 章节 = 勾选"章节""试听"的课程分类; 题库的题经试卷归到该章节
            foreach (string name in new[] { "Chapter Arithmetic", "Chapter Geometry" })
                Assert.Contains("操作成功", admin.PostBack("/Training/Courseware/CoursewareType_Form.aspx", "Save", new Dictionary<string, string> {
                    { "CoursewareType_CtName", name }, { "CoursewareType_ParentId", "" }, { "CoursewareType_SortCode", "1" }, { "isChapter", "on" }, { "isTrial", "on" } }));
            string types = admin.Get("/Training/Courseware/CoursewareType_Get.ashx");
            // The category id is scraped from the XML listing by matching a top-level entry
            // (ParentId 0) with the exact name; an empty result means no such root category was
            // saved.
            string arithmeticTypeId = Regex.Match(types, "<CoursewareType_CtId>([^<]+)</CoursewareType_CtId>\\s*<CoursewareType_ParentId>0</CoursewareType_ParentId>\\s*<CoursewareType_CtName>Chapter Arithmetic<").Groups[1].Value;
            string geometryTypeId = Regex.Match(types, "<CoursewareType_CtId>([^<]+)</CoursewareType_CtId>\\s*<CoursewareType_ParentId>0</CoursewareType_ParentId>\\s*<CoursewareType_CtName>Chapter Geometry<").Groups[1].Value;
            // Only the arithmetic id is checked here; the geometry id is used near the end, once
            // its chapter gets a paper.
            Assert.NotEqual("", arithmeticTypeId);
            // pageType false with a two-item array posts a new paper: a single-choice question
            // whose answer B is the option "7", and a true/false question answered 对, each worth
            // 50.
            string r = admin.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> { { "pageType", "false" }, { "array",
                "[{\"Id\":\"\",\"Type\":\"单选题\",\"Score\":\"50\",\"Dis\":\"\",\"Title\":[\"3+4=?\"],\"Answer\":[\"B\"],\"Option\":[\"6\",\"7\",\"8\"]}," +
                "{\"Id\":\"\",\"Type\":\"判断题\",\"Score\":\"50\",\"Dis\":\"\",\"Title\":[\"Zero is even\"],\"Answer\":[\"对\"],\"Option\":[]}]" } });
            // The handler's JSON reply carries the new paper's id as epId, which is then bound to
            // the arithmetic chapter.
            string ep = Regex.Match(r, "\"epId\":\"([^\"]+)\"").Groups[1].Value;
            // 试卷列表: 勾选试卷, 知识点选该章节, "设置知识点" (GETSETExamType uptype)
            Assert.Equal("2", admin.Get("/Training/TrainingTest/GETSETExamType.ashx?action=uptype&typeid=" + arithmeticTypeId + "&examid=" + ep).Trim());
            // The response is not checked; the call is only made before the member opens any
            // chapter page.
            admin.Get("/Training/Courseware/GetTypeQs.ashx");

            var u = site.NewMember("chapteruser", "chapteruser");
            // The home page counts questions per chapter; 共2题 confirms both questions of the paper
            // reached this chapter.
            Assert.Contains("Chapter Arithmetic（共2题", u.Get("/Training/Chapter/Que_home.aspx"));
            string page = u.Get("/Training/Chapter/ChapterList.aspx?action=chapter&id=" + arithmeticTypeId);
            Assert.Contains("Zero is even", page);
            // A question's key is the name of its radio input: the input whose id ends in _Y
            // belongs to the true/false question, and the one ending in _A belongs to the
            // single-choice question.
            string q = Regex.Match(page, "name=\"([0-9a-f-]{36})\" id=\"[0-9a-f-]{36}_Y\"").Groups[1].Value;
            Assert.Contains("3+4=?", page);
            // 判断题答对 (页面送 Y, 答案存 对): 记入答题记录, 但不进错题回顾; 单选题答错
            u.Post("/Training/Exam/ReplyQuesion.ashx", new Dictionary<string, string> { { "action", "chapte" }, { "ansNum", "0" }, { "chapteid", arithmeticTypeId }, { "queKey", q }, { "replay", "Y" } });
            string wrong = Regex.Match(page, "name=\"([0-9a-f-]{36})\" id=\"[0-9a-f-]{36}_A\"").Groups[1].Value;
            Assert.NotEqual("", wrong);
            // A is a wrong reply to 3+4=? (the answer is B), so only this question should land in
            // the wrong-answer book.
            u.Post("/Training/Exam/ReplyQuesion.ashx", new Dictionary<string, string> { { "action", "chapte" }, { "ansNum", "0" }, { "chapteid", arithmeticTypeId }, { "queKey", wrong }, { "replay", "A" } });

            // One right out of two answered gives 50%, shown beside the chapter's total of 2
            // questions.
            Assert.Contains("Chapter Arithmetic（共2题,正确率50%", u.Get("/Training/Chapter/Que_home.aspx"));
            // action=cthg lists wrong-answer counts per chapter; only the wrongly answered
            // question counts, giving 1.
            Assert.Contains("Chapter Arithmetic（1题）", u.Get("/Training/Chapter/Que_home.aspx?action=cthg"));
            string review = u.Get("/Training/Chapter/ChapterList.aspx?action=cishu&courtypename=" + arithmeticTypeId);
            Assert.Contains("3+4=?", review);
            // The correctly answered true/false question must stay out of the wrong-answer review.
            Assert.DoesNotContain("Zero is even", review);
            Assert.Contains("Chapter Arithmetic( 1 题 )", u.Get("/Training/Chapter/errlist.aspx"));
            // 手机的错题练习 (APP 考试菜单的 "错题练习")
            Assert.Contains("1 题</p><p> Chapter Arithmetic </p>", u.Get("/Training/tiku/chapter.aspx?type=2&key="));

            // 智能出题: 只要单选题
            string smart = u.Get("/Training/Chapter/ChapterList.aspx?action=znct&ctid=" + arithmeticTypeId + "&items_type=1&rank=&tags=&queNum=10");
            // items_type=1 limits the draw to single-choice questions, so the true/false question
            // must be absent even though queNum allows ten.
            Assert.Contains("3+4=?", smart);
            Assert.DoesNotContain("Zero is even", smart);

            // 手机 APP 的章节题目 (Exam.ashx chaptinfo, 章节编号带引号): 一个接一个打开两个章节, 各是自己的题
            admin.Get("/Training/TrainingTest/GETSETExamType.ashx?action=uptype&typeid=" + geometryTypeId + "&examid=" + QuestionPaperPlanTests.AddQuestions(admin, "Angle sum"));
            Assert.Contains("3+4=?", u.Get("/WebService/APP/Exam.ashx?action=chaptinfo&cid='" + arithmeticTypeId + "'"));
            string geometryChapter = u.Get("/WebService/APP/Exam.ashx?action=chaptinfo&cid='" + geometryTypeId + "'");
            Assert.Contains("\"Questions_Title\":\"Angle sum\"", geometryChapter);
            // The geometry chapter is opened right after the arithmetic one and must not return
            // the arithmetic questions.
            Assert.DoesNotContain("3+4=?", geometryChapter);
        }

        [Fact]
        public void Notice_ToAUser_ShowsInThatUsersLists_NotToOthers_ToAllUsersInEveryList()
        {
            // The member is created first so that its User_ID can be read and used as the target
            // of the first notice.
            var u = site.NewMember("noticereader", "noticereader");
            var admin = site.NewClient(); admin.LoginAdmin();
            // Guser answers with the logged-in member's data as JSON; User_ID is cut out by regex.
            string uid = Regex.Match(u.Get("/Mall/Backstage/BackstageGet.ashx?action=Guser"), "\"User_ID\":\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", uid);
            // 没有发布公告的页面 (ADOTKS_Affichet.Add 无调用): 公告和接收范围的行由测试写入; 一条发给这个用户, 一条发给全体用户 (编号为空)
            site.WriteRows("DELETE FROM PRINOVIO_Affichet WHERE Affichet_Id IN ('aff-notice-1', 'aff-notice-2'); DELETE FROM PRINOVIO_AffichetUserGroup WHERE AffichetUserGroup_AffichetId IN ('aff-notice-1', 'aff-notice-2');"
                + "INSERT INTO PRINOVIO_Affichet (Affichet_Id, Affichet_Name, Affichet_Content, Affichet_UserName, DeleteMark) VALUES ('aff-notice-1', 'Exam week notice', 'Exams start Monday', '系统管理员', 1);"
                + "INSERT INTO PRINOVIO_AffichetUserGroup (AffichetUserGroup_Id, AffichetUserGroup_AffichetId, AffichetUserGroup_UserClass, AffichetUserGroup_ClassId, AffichetUserGroup_ClassName, DeleteMark) VALUES ('affg-notice-1', 'aff-notice-1', '用户', '" + uid + "', 'noticereader', 1);"
                + "INSERT INTO PRINOVIO_Affichet (Affichet_Id, Affichet_Name, Affichet_Content, Affichet_UserName, DeleteMark) VALUES ('aff-notice-2', 'Holiday notice', 'Closed Friday', '系统管理员', 1);"
                + "INSERT INTO PRINOVIO_AffichetUserGroup (AffichetUserGroup_Id, AffichetUserGroup_AffichetId, AffichetUserGroup_UserClass, AffichetUserGroup_ClassId, AffichetUserGroup_ClassName, DeleteMark) VALUES ('affg-notice-2', 'aff-notice-2', '全体', '', '全体用户', 1)");

            string list = u.Get("/Mall/Affichet/Affichet_List.aspx");
            // The member's mall list links the addressed notice to its detail page through affid.
            Assert.Contains("M_Affichet_Info.aspx?affid=aff-notice-1\">Exam week notice</a>", list);
            Assert.Contains("Exams start Monday", u.Get("/Mall/Affichet/M_Affichet_Info.aspx?affid=aff-notice-1"));
            Assert.Contains("Exam week notice", u.Get("/Training/Affichet/Affichet_List.aspx"));
            string adminList = admin.Get("/Mall/Affichet/Affichet_List.aspx");
            // The admin is not the target of the first notice, so it must be absent from the
            // admin's list.
            Assert.DoesNotContain("Exam week notice", adminList);

            // 发给全体用户的公告: 每个列表 (商城、后台、手机) 都有
            Assert.Contains("Holiday notice", adminList);
            Assert.Contains("Holiday notice", list);
            Assert.Contains("Holiday notice", u.Get("/Training/Affichet/Affichet_List.aspx"));
            // 手机: 个人页链到通知公告, 公告行打开详情; 列表的查询框按名称查 (M_Affichet_List.aspx?keyword=)
            string mobile = u.Get("/Mall/Affichet/AffichetList_Mobile.aspx");
            // The mobile list wraps each notice row in a link to the mobile detail page.
            Assert.Contains("AffichetInfo_Mobile.aspx?affid=aff-notice-2\" ><dl", mobile);
            Assert.Contains("Closed Friday", u.Get("/Mall/Affichet/AffichetInfo_Mobile.aspx?affid=aff-notice-2"));
            Assert.Contains("/Mall/Affichet/M_Affichet_List.aspx?keyword=", mobile);
            // The keyword search matches by name, so Holiday finds only the notice sent to all
            // users.
            string found = u.Get("/Mall/Affichet/M_Affichet_List.aspx?keyword=Holiday");
            Assert.Contains(">Holiday notice</a>", found);
            Assert.DoesNotContain("Exam week notice", found);
            // 查询结果只列该用户的公告: 发给 noticereader 的公告不列给管理员
            Assert.Contains(">Exam week notice</a>", u.Get("/Mall/Affichet/M_Affichet_List.aspx?keyword=notice"));
            // The admin uses the same keyword as the member, but the admin's results must leave
            // out the notice addressed only to the member.
            string others = admin.Get("/Mall/Affichet/M_Affichet_List.aspx?keyword=notice");
            Assert.Contains(">Holiday notice</a>", others);
            Assert.DoesNotContain("Exam week notice", others);
        }
    }
}
