/*
 * Signs a school student into the T1 portal and walks its pages. The student, fees and departments
 * are written straight into the database. The test then checks the guest redirect, login result
 * codes, the fee page, chapter practice built from admin-made categories and papers (using
 * QuestionPaperPlanTests.AddQuestions), password change, contact and attachment updates, and
 * sign-out. Rows are deleted before insert, so reruns with the fixed id S9001 start from the same
 * data.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>T1 学员门户: 学校库 (T1 替身) 里的学员登录后看首页、学费、课程、考试, 改联系方式, 退出; 未登录转到 /Mall/Slogin.aspx</summary>
    [Collection("Site")]
    public class T1PortalTests
    {
        private readonly SiteFixture site;
        public T1PortalTests(SiteFixture site) { this.site = site; }

        /// <summary>外部学校库 (替身) 里的学员、院系、学费: 由学校的系统录入, 不经本程序</summary>
        private void EnrolInSchool()
        {
            // Deletes come first in the same batch, so the inserts never hit existing keys. Fees:
            // 4800 due = 3000 paid + 1800 owed. The values 2024, JD01/机电专业 and DQ02/电气专业 are what
            // the chapter names below are built from.
            site.WriteRows("DELETE FROM STU_MemberInfo WHERE Per_Id='S9001'; DELETE FROM STU_PriceInfo WHERE stu_id='S9001'; DELETE FROM STU_PriceList WHERE stu_id='S9001'; DELETE FROM SYS_TypeManager WHERE T_id IN ('XY9','ZY9');"
                    + "INSERT INTO STU_MemberInfo (Per_Id, Per_Name, Per_Password, Per_Feptletelanleee, Per_RecordCode, Self_C1, Self_C2, Self_C4, Per_Phone, State) VALUES ('S9001', N'李四', 'pw9', '2024', 'JD01', N'机电专业', N'机电学院', 'DQ02', N'电气专业', 0);"
                    + "INSERT INTO SYS_TypeManager (T_id, typename, typecode, remark, state) VALUES ('XY9', N'机电学院', 'XY', '', 1);"
                    + "INSERT INTO SYS_TypeManager (T_id, typename, typecode, remark, state) VALUES ('ZY9', N'机电专业', 'ZY', N'机电学院', 1);"
                    + "INSERT INTO STU_PriceInfo (stu_id, stu_ys_money, stu_ss_money, stu_yh_money, stu_qk_money, stu_xf_money, isSettlement) VALUES ('S9001', 4800, 3000, 0, 1800, 0, 1);"
                    + "INSERT INTO STU_PriceList (stu_id, p_sf_type, p_note, p_money, p_ts_type, p_date, p_paytype) VALUES ('S9001', N'学费', N'第一期', 3000, N'已确认', '2024-09-01', N'现金')");
        }

        [Fact]
        public void Student_SignsIn_AndSeesPortalFeesAndCourses()
        {
            EnrolInSchool();
            var guest = site.NewClient();
            // A guest index page still links to the login page but ends up redirected to
            // /Mall/Slogin.aspx.
            Assert.Contains("/T1/StudentLogin.aspx", guest.Get("/T1/index.aspx"));
            Assert.EndsWith("/Mall/Slogin.aspx", guest.Last.RequestMessage.RequestUri.AbsolutePath);

            var c = site.NewClient();
            // A wrong password yields a code starting with 4, while the right one yields exactly
            // 3.
            Assert.StartsWith("4", c.Post("/T1/StudentLogin.aspx", new Dictionary<string, string> { { "username", "S9001" }, { "pwd", "bad" } }));
            Assert.Equal("3", c.Post("/T1/StudentLogin.aspx", new Dictionary<string, string> { { "username", "S9001" }, { "pwd", "pw9" } }).Trim());
            Assert.Contains("李四", c.Get("/T1/index.aspx"));
            string fees = c.Get("/T1/MyFinancial.aspx");
            // 4800 is the amount due from STU_PriceInfo, shown right after the name.
            Assert.Contains("<td>李四</td><td>4800", fees);
            Assert.Contains("第一期", fees);
            foreach (string page in new[] { "/T1/MyList.aspx", "/T1/online_examination.aspx", "/T1/errlist.aspx", "/T1/Chapter_left.aspx", "/T1/EducationalCenter.aspx" })
                Assert.False(SiteClient.IsServerError(c.Last = c.Http.GetAsync(page).Result, c.Last.Content.ReadAsStringAsync().Result), page);

            // 章节练习: 学员的章节 = 名为 "年级-班号-专业" (第二专业: "年级-班号2-专业2") 的课程分类 (管理员建, 题库的题经试卷归入); 核对答案后答错的进错题
            var admin = site.NewClient(); admin.LoginAdmin();
            // Both categories are flagged as chapter and trial and named 年级-班号-专业 from the
            // student's row.
            foreach (string name in new[] { "2024-JD01-机电专业", "2024-DQ02-电气专业" })
                admin.PostBack("/Training/Courseware/CoursewareType_Form.aspx", "Save", new Dictionary<string, string> {
                    { "CoursewareType_CtName", name }, { "CoursewareType_ParentId", "" }, { "CoursewareType_SortCode", "1" }, { "isChapter", "on" }, { "isTrial", "on" } });
            // A fresh client with no login sees the trial chapter.
            Assert.Contains("2024-JD01-机电专业", site.NewClient().Get("/T1/ChapterIndex.aspx")); // 未登录的访客看试用的章节
            string paper = QuestionPaperPlanTests.AddQuestions(admin, "Ohm law"), paper2 = QuestionPaperPlanTests.AddQuestions(admin, "Kirchhoff law");
            Assert.Contains("/T1/Chapter_left.aspx", c.Get("/T1/ChapterIndex.aspx"));
            string left = c.Get("/T1/Chapter_left.aspx");
            // The chapter ids come from the questionNum calls on the student's left menu.
            string ct = System.Text.RegularExpressions.Regex.Match(left, "questionNum\\('2024-JD01-机电专业', '([^']+)'\\)").Groups[1].Value;
            string ct2 = System.Text.RegularExpressions.Regex.Match(left, "questionNum\\('2024-DQ02-电气专业', '([^']+)'\\)").Groups[1].Value;
            // Ohm paper goes to the first chapter and Kirchhoff paper to the second, so each
            // chapter holds its own questions.
            admin.Get("/Training/TrainingTest/GETSETExamType.ashx?action=uptype&typeid=" + ct + "&examid=" + paper);
            admin.Get("/Training/TrainingTest/GETSETExamType.ashx?action=uptype&typeid=" + ct2 + "&examid=" + paper2);
            // The first chapter is opened before the second, so chapter2 also shows that nothing
            // carries over from the chapter opened before it.
            string chapter = c.Get("/T1/ChapterList.aspx?action=chapter&id=" + ct);
            // 接着打开另一章节: 只有该章节的题
            string chapter2 = c.Get("/T1/ChapterList.aspx?action=chapter&id=" + ct2);
            Assert.Contains("Kirchhoff law", chapter2);
            Assert.DoesNotContain("Ohm law", chapter2);
            // Takes the first question on the page by its option A input.
            string q = System.Text.RegularExpressions.Regex.Match(chapter, "name=\"([0-9a-f-]{36})\" id=\"[0-9a-f-]{36}_A\"").Groups[1].Value;
            // A is wrong for both questions AddQuestions makes (answers B and 对), so this answer
            // lands in the error list.
            c.Post("/Training/Exam/ReplyQuesion.ashx", new Dictionary<string, string> { { "action", "chapte" }, { "ansNum", "0" }, { "chapteid", ct }, { "queKey", q }, { "replay", "A" } });
            Assert.Contains("Ohm law", c.Get("/T1/ChapterList.aspx?action=chapter&id=" + ct));
            Assert.Contains("2024-JD01-机电专业( 1 题 )", c.Get("/T1/errlist.aspx"));

            // 101 for a wrong old password, 100 on success; the login below with pw9new confirms
            // the change.
            Assert.Equal("101", c.Post("/T1/Handler/StuUpdatePwdHandler.ashx", new Dictionary<string, string> { { "txtoldpwd", "d3Jvbmc=" }, { "txtnewpwd", "cHc5bmV3" } }).Trim()); // 旧密码不对
            Assert.Equal("100", c.Post("/T1/Handler/StuUpdatePwdHandler.ashx", new Dictionary<string, string> { { "txtoldpwd", "cHc5" }, { "txtnewpwd", "cHc5bmV3" } }).Trim());
            Assert.Equal("3", site.NewClient().Post("/T1/StudentLogin.aspx", new Dictionary<string, string> { { "username", "S9001" }, { "pwd", "pw9new" } }).Trim());

            // 教务中心: “确定修改”把联系方式交给 GetGraphicData.ashx (status=2), “上传”把附件交给它 (status=1), 再打开时显示新的
            string records = c.Get("/T1/EducationalCenter.aspx");
            // status=2 saves the contact fields and answers 1.
            Assert.Equal("1", c.Post("/T1/GetGraphicData.ashx", new Dictionary<string, string> { { "status", "2" }, { "moblie", "13900001111" }, { "diermoblie", "" }, { "qq", "9001" }, { "Email", "s9001@school.cn" }, { "address", "机电路 1 号" } }).Trim());
            Assert.Contains("<form method=\"post\" action=\"/T1/GetGraphicData.ashx?status=1\" enctype=\"multipart/form-data\"><label for=\"file\">附件</label> <input type=\"file\" name=\"file\"", records);
            var upload = new System.Net.Http.MultipartFormDataContent();
            // Strips the quotes .NET puts around the boundary parameter, so the Content-Type
            // header carries the bare boundary.
            foreach (var p in upload.Headers.ContentType.Parameters) if (p.Name == "boundary") p.Value = p.Value.Trim('"');
            // Three bytes under field "file"; the file name is checked on the records page.
            upload.Add(new System.Net.Http.ByteArrayContent(new byte[] { 1, 2, 3 }), "file", "report9001.txt");
            Assert.Contains("上传成功", c.Post("/T1/GetGraphicData.ashx?status=1", upload));
            records = c.Get("/T1/EducationalCenter.aspx");
            Assert.Contains("id='moblie' value='13900001111'", records);
            Assert.Contains("<td>report9001.txt</td>", records);

            // 退出: 顶部的“退出”之后, 学员页面又要求登录
            string signOut = System.Text.RegularExpressions.Regex.Match(c.Get("/T1/index.aspx"), "<a href=\"([^\"]+)\">退出</a>").Groups[1].Value;
            // Sign-out goes through the mall's login-status handler with id=1.
            Assert.Equal("/Mall/Mall_HeadLoginStatus.ashx?id=1", signOut);
            c.Get(signOut);
            // After sign-out the index page redirects to /Mall/Slogin.aspx again.
            c.Get("/T1/index.aspx");
            Assert.EndsWith("/Mall/Slogin.aspx", c.Last.RequestMessage.RequestUri.AbsolutePath);
        }
    }
}
