/*
 * Drives the site end to end over HTTP, using a logged-in admin client and fresh clients with no
 * session from the shared SiteFixture. It covers campaign sign-up and check-in, work review, the
 * teacher and teaching-management views, the class score tools, per-user course and exam rights,
 * and messages with SMS codes. Each test creates its own data through the site's pages and
 * handlers, then reads it back by regex-matching the rendered HTML or JSON. Ids, paths and counts
 * taken from one response feed later requests, so the order of steps inside each test matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>活动, 作业评审, 教师/教学管理视图, 班级成绩工具, 课程考试权限, 留言与短信</summary>
    [Collection("Site")]
    public class CampaignReviewMessageTests
    {
        /// <summary>
        /// Organisation id the assertions expect the admin to belong to. It is also the id part of
        /// every "users" value ("id|所属部门|总部") that assigns work or a plan to the department.
        /// </summary>
        private const string Org = "00000000-0000-0000-0000-0000000000a1";
        /// <summary>
        /// Comes from the "Site" collection, so every test class in that collection shares one
        /// running site and its database; xUnit runs tests of one collection one after another.
        /// </summary>
        private readonly SiteFixture site;
        public CampaignReviewMessageTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// The campaign key is a new GUID that is never saved as a campaign first; people,
        /// check-ins and the later delete are all tied to it by id alone.
        /// </summary>
        [Fact]
        public void Campaign_PeopleAreAddedCheckedInListedAndDeleted()
        {
            // The admin client adds people, and its check-in list shows "管理员" as the operator,
            // while the guest check-ins below show "游客".
            var c = site.NewClient();
            c.LoginAdmin();
            string camp = Guid.NewGuid().ToString();
            var person = new Dictionary<string, string> { { "CampaignPeople_No", "13900001111" }, { "CampaignPeople_Name", "张三" }, { "CampaignPeople_sex", "男" }, { "CampaignPeople_Pwd", "1" }, { "CampaignPeople_Flag", "0" } };
            string form = "/Training/Campaign/CampaignPeopleForm.aspx?id=" + camp;
            // The same phone number saved twice must be refused as a duplicate; a three-digit
            // "139" must fail the phone-number check.
            Assert.Contains("操作成功", MultipartPostBack.Send(c, form, "Save", person, "FileUpload1"));
            Assert.Contains("该人员已经存在", MultipartPostBack.Send(c, form, "Save", person, "FileUpload1"));
            person["CampaignPeople_No"] = "139";
            Assert.Contains("请输入正确的手机号码", MultipartPostBack.Send(c, form, "Save", person, "FileUpload1"));

            // Check-in needs no login, so a client with no session can submit PeopleCheck.aspx for
            // the campaign key.
            var guest = site.NewClient();
            Assert.Contains("签到成功", guest.PostBack("/Training/Campaign/PeopleCheck.aspx?key=" + camp, "Save", new Dictionary<string, string> { { "user", "13900001111" }, { "Name", "张三" }, { "sex", "男" } }));
            // 已签到的人再提交 (浏览器带着会话和签到的 cookie): 转到签到成功页
            Assert.Contains("location.href='chenggong.aspx?key=" + camp, guest.PostBack("/Training/Campaign/PeopleCheck.aspx?key=" + camp, "Save", new Dictionary<string, string> { { "user", "13900001111" }, { "Name", "张三" }, { "sex", "男" } }));
            // Another fresh client checks in a second person who was never added beforehand; that
            // person must still be listed as checked in.
            Assert.Contains("签到成功", site.NewClient().PostBack("/Training/Campaign/PeopleCheck.aspx?key=" + camp, "Save", new Dictionary<string, string> { { "user", "13900002222" }, { "Name", "李四" }, { "sex", "女" } }));
            string list = c.Get("/Training/Campaign/CampaignPeopleList.aspx?key=" + camp);
            // Columns are phone, name, sex, an empty cell, status, a non-empty cell of any text,
            // and the operator.
            Assert.Matches("13900001111</td><td>张三</td><td>男</td><td></td><td>已签到</td><td>[^<]+</td><td>管理员", list);
            Assert.Contains("李四</td><td>女</td><td></td><td>已签到</td><td>", list);
            Assert.Contains("游客", list);

            // 导入人员 (列表页的 "导入人员"): 人员模板 (DownExcel.ashx) 里手机号照 Excel 的习惯是数字
            var book = new HSSFWorkbook(new MemoryStream(c.Http.GetByteArrayAsync("/Training/Campaign/DownExcel.ashx").Result));
            // Row 0 of the downloaded template holds the column titles. Values are placed by title
            // text, so the test does not depend on the template's column order.
            var header = book.GetSheetAt(0).GetRow(0);
            // Phones are doubles because the template stores them as numbers. 13900003333 is
            // valid; 139 is too short and must end up in the error list.
            var people = new[] { new object[] { 13900003333d, "王五" }, new object[] { 139d, "赵六" } };
            for (int r = 0; r < people.Length; r++)
            {
                var row = book.GetSheetAt(0).CreateRow(r + 1);
                // NPOI's LastCellNum is one past the last cell index, so i < LastCellNum visits
                // every header cell.
                for (int i = 0; i < header.LastCellNum; i++)
                {
                    string h = header.GetCell(i).StringCellValue;
                    if (h == "手机号") row.CreateCell(i).SetCellValue((double)people[r][0]);
                    else if (h == "姓名") row.CreateCell(i).SetCellValue((string)people[r][1]);
                    else if (h == "性别") row.CreateCell(i).SetCellValue("男");
                }
            }
            // The workbook is written to memory, and its bytes are uploaded as people.xls.
            var xls = new MemoryStream();
            book.Write(xls);
            // Checked on the list page fetched before the import, which offers the "导入人员" button.
            Assert.Contains("导入人员", list);
            // 错的手机号不导入, 列在下载的错误清单里
            MultipartPostBack.Send(c, "/Training/Campaign/InportCampaignPeople.aspx?id=" + camp, "Save", new Dictionary<string, string>(), "file", "people.xls", xls.ToArray());
            string errors = Encoding.UTF8.GetString(c.Last.Content.ReadAsByteArrayAsync().Result); // 页面写 UTF-8, 头里却是 GB2312
            // The short number comes back as plain "139" with the error marker, showing the
            // numeric cell was read without a decimal part.
            Assert.Matches("<td>139</td>\\s*<td>赵六</td>\\s*<td>男</td>\\s*<td>\\[手机号重复或手机号错误\\]", errors);
            // The valid row is imported, and the phone is shown as 13900003333 although it was
            // sent as the double 13900003333d.
            Assert.Contains("13900003333</td><td>王五</td><td>男</td>", c.Get("/Training/Campaign/CampaignPeopleList.aspx?key=" + camp));

            // Deletes the campaign row by primary key. The empty people list afterwards shows that
            // the campaign's people go with it.
            c.Post("/Ajax/Campaign_Del.ashx", new Dictionary<string, string> { { "action", "Delete" }, { "tableName", "PRINOVIO_Campaign" }, { "pkName", "Campaign_Id" }, { "pkVal", camp } });
            list = c.Get("/Training/Campaign/CampaignPeopleList.aspx?key=" + camp);
            Assert.Contains("暂无数据", list);
            Assert.DoesNotContain("13900001111", list);
        }

        /// <summary>
        /// Flow: create a works attribute, create two reviews, upload two works to the assigned
        /// one, approve both at once, score one, then read the score and the grade list.
        /// </summary>
        [Fact]
        public void Review_WorkIsAssignedUploadedApprovedAndScored()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // The attribute's format "jpg" matches the photo.jpg uploaded later.
            Assert.Contains("操作成功", c.PostBack("/Training/Review/PRINOVIO_Review_WA_Form.aspx", "Save", new Dictionary<string, string> { { "RWorksAttribute_name", "摄影作品" }, { "RWorksAttribute_format", "jpg" } }));
            Assert.Contains("摄影作品", c.Get("/Training/Review/PRINOVIO_Review_WA_List.aspx"));
            string form = c.Get("/Training/Review/PRINOVIO_Review_Form.aspx");
            // The attribute id is taken from the review form's dropdown; it would be "" if the
            // option is missing.
            string worksAttributeId = Regex.Match(form, "<option value=\"([^\"]+)\">摄影作品</option>").Groups[1].Value;
            // 作业人由表单的人员选择加入 users ("编号|类别|名称", 类别 所属部门); 没选作业人也照样保存
            // 作业只按部门、角色、用户组找到作业人 (PRINOVIO_Review.GetAll), 人员选择不给单个用户
            Assert.Contains("<option>所属部门</option>", form);
            Assert.DoesNotContain("<option>用户</option>", form);
            // users uses "编号|类别|名称"; only the department category is used here, matching the
            // options checked above.
            Assert.Contains("操作成功", c.PostBack("/Training/Review/PRINOVIO_Review_Form.aspx", "Save", new Dictionary<string, string> {
                { "PRINOVIO_Review_Name", "春季摄影" }, { "PRINOVIO_Review_sudate", "2020-01-01" }, { "PRINOVIO_Review_eudate", "2099-01-01" },
                { "PRINOVIO_Review_rdate", "2099-02-01" }, { "RWorksAttribute_id", worksAttributeId }, { "users", Org + "|所属部门|总部" } }));
            Assert.Contains("春季摄影", c.Get("/Training/Review/PRINOVIO_Review_List.aspx"));
            // A second review with no "users" field must still save.
            Assert.Contains("操作成功", c.PostBack("/Training/Review/PRINOVIO_Review_Form.aspx", "Save", new Dictionary<string, string> {
                { "PRINOVIO_Review_Name", "秋季摄影" }, { "PRINOVIO_Review_sudate", "2020-01-01" }, { "PRINOVIO_Review_eudate", "2099-01-01" },
                { "PRINOVIO_Review_rdate", "2099-02-01" }, { "RWorksAttribute_id", worksAttributeId } }));

            // 作业人 (本部门的管理员) 看到作业, 上传作品文件再提交
            var up = Regex.Match(c.Get("/Training/Review/StuReview_Up.aspx"), "uplaod\\('([^']+)','([^']+)'\\)");
            // Three bytes under the field "file" are enough; the handler answers with the stored
            // path as plain text.
            var file = new MultipartFormDataContent();
            file.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", "photo.jpg");
            string url = c.Post("/Training/Review/StuReview_Add.ashx", file).Trim();
            Assert.StartsWith("/Resources/Review/", url);
            // Two uploads to the same review key and cid share one file URL but have different
            // names, so two pending rows appear.
            Assert.Contains("操作成功", c.PostBack("/Training/Review/StuReview_UpForm.aspx?key=" + up.Groups[1].Value + "&cid=" + up.Groups[2].Value, "Save",
                new Dictionary<string, string> { { "PRINOVIO_Review_UploadNmae", "晨光" }, { "PRINOVIO_Review_UploadURL", url } }));
            Assert.Contains("操作成功", c.PostBack("/Training/Review/StuReview_UpForm.aspx?key=" + up.Groups[1].Value + "&cid=" + up.Groups[2].Value, "Save",
                new Dictionary<string, string> { { "PRINOVIO_Review_UploadNmae", "暮色" }, { "PRINOVIO_Review_UploadURL", url } }));

            // 待审核 -> 两份一起审核通过 (页面把勾选的编号以 ',' 相连) -> 评审 -> 成绩表
            string pending = c.Get("/Training/Review/StuReview.aspx");
            // Captures each pending row's checkbox value and upload name, restricted to the review
            // 春季摄影.
            var works = Regex.Matches(pending, "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>春季摄影</td><td><a [^>]+>[^<]*</a></td><td>(晨光|暮色)</td>");
            Assert.Equal(2, works.Count);
            // Picks the row whose name is 晨光, whatever order the page lists them in.
            string uploadId = works[works[0].Groups[2].Value == "晨光" ? 0 : 1].Groups[1].Value;
            Assert.Contains(url, pending);
            // Both ids go in one key, joined with "','" as the page joins the ticked ids. A client
            // with no session must not get the "2" that the admin gets below.
            Assert.NotEqual("2", site.NewClient().Get("/Training/Review/StuReview_Add.ashx?action=sh&key=" + works[0].Groups[1].Value + "','" + works[1].Groups[1].Value).Trim()); // 没登录: 不审核
            Assert.Equal("2", c.Get("/Training/Review/StuReview_Add.ashx?action=sh&key=" + works[0].Groups[1].Value + "','" + works[1].Groups[1].Value).Trim());
            // After approval, the upload appears on the page that lists works for scoring.
            Assert.Contains("晨光", c.Get("/Training/Review/PYStuReview.aspx"));
            // Scores one upload: id is the upload, tid is the review key.
            Assert.Contains("操作成功", c.PostBack("/Training/Review/PRINOVIO_Review_UE_Form.aspx?id=" + uploadId + "&tid=" + up.Groups[1].Value, "Save",
                new Dictionary<string, string> { { "PRINOVIO_Review_UEVote", "0" }, { "PRINOVIO_Review_UEContent", "构图不错" } }));
            Assert.Contains("<td>构图不错</td>", c.Get("/Training/Review/PRINOVIO_Review_UE.aspx?key=" + uploadId));
            // Posting back the filter with the review key must list 晨光 exactly once, even though
            // two works were uploaded.
            Assert.Single(Regex.Matches(c.PostBack("/Training/Review/PRINOVIO_Review_UE_List.aspx", "PRINOVIO_Reviewlist", new Dictionary<string, string> { { "PRINOVIO_Reviewlist", up.Groups[1].Value } }), "晨光"));
        }

        /// <summary>
        /// Creates a plan for the department, then checks that the teacher view, the learner list,
        /// the teaching-management view and the daily report all agree on the same people and
        /// counts.
        /// </summary>
        [Fact]
        public void TeacherViews_ShowTheTeachersPlanAndItsLearners()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // The button argument is null. The "_1" fields carry the same index as the leading 1
            // in checkbox_cs.
            Assert.Contains("操作成功", c.PostBack("/Training/plan/Plan_Form.aspx", null, new Dictionary<string, string> {
                { "PlanName", "教师视图计划" }, { "PlanStarData", "2024-01-01" }, { "PlanEndData", "2099-12-31" }, { "SortIndex", "1" }, { "hege", "buxian" },
                { "checkbox_cs", "1|cs-teach" }, { "checkbox_name_1", "教学法" }, { "checkbox_score_1", "2" }, { "checkbox_select_1", "1" },
                { "checkbox_date_1", "30" }, { "checkbox_Lear_1", "0" }, { "users", Org + "|所属部门|总部" } }));

            // status=1 lists the admin's own plans; the plan id is taken from the plan's title
            // link.
            string mine = c.Get("/Training/TeacherOperate/GetTeacherPlanAndExam.ashx?status=1");
            Assert.Contains("教师视图计划", mine);
            string planId = Regex.Match(mine, "key=([^\"]+)\" class=\"a1 fl aMar\">教师视图计划").Groups[1].Value;
            // 计划的学员 = 总部的人 (管理员和注册到总部的会员): 人数链到学员列表
            string learners = c.Get("/Training/TeacherOperate/Teacher_UserList.aspx?status=0&planid=" + planId);
            // The admin is in the head-office department, so the admin is one of the plan's
            // learners.
            Assert.Contains("<td>admin</td>", learners);
            // The total learner count is read from the pager text "共 N 条记录" and must match the
            // count shown in the views.
            string count = Regex.Match(learners, "共 (\\d+) 条记录").Groups[1].Value;
            // The double "&&" is how the page renders the link, so it is matched literally.
            Assert.Contains("Teacher_UserList.aspx?status=0&&planid=" + planId + "\" class=\"a1\">" + count + "</a>", mine);
            // 教学情况 (教学管理页的链接, 框架里是 TeachingRight) 按教学管理页代码的取法写出登录人所属机构的编号; 两个视图的进行中/未开始一致 (没有人学这门课: 都未开始)
            Assert.Contains("<a href=\"/Training/TeachingMent/Teaching_Condition.aspx?url=/Training/TeachingMent/TeachingRight.aspx&amp;title=教学情况\">教学情况</a>", c.Get("/Training/TeachingMent/Teaching_management.aspx"));
            // The two spaces before "src" are part of the rendered markup.
            Assert.Contains("<iframe  src =\"/Training/TeachingMent/TeachingRight.aspx\"", c.Get("/Training/TeachingMent/Teaching_Condition.aspx?url=/Training/TeachingMent/TeachingRight.aspx&title=教学情况"));
            string right = c.Get("/Training/TeachingMent/TeachingRight.aspx");
            // The organisation id is read from a script variable on the page; it must equal Org.
            string org = Regex.Match(right, "var org = '([^']*)';").Groups[1].Value;
            Assert.Equal(Org, org);
            Assert.Contains("/Training/TeachingMent/GetTeachingPlanAndExam.ashx?orgid=", right);
            // The teaching view for that organisation is fetched, so it can be checked against the
            // teacher's own view.
            string teaching = c.Get("/Training/TeachingMent/GetTeachingPlanAndExam.ashx?orgid=" + org);
            // Both views must show 0 learners in progress (status=2) and every learner not started
            // (status=3), because nobody has studied the plan's course.
            foreach (string view in new[] { mine, teaching })
            {
                Assert.Contains("status=2&&planid=" + planId + "\" class=\"a1\">0</a>", view);
                Assert.Contains("status=3&&planid=" + planId + "\" class=\"a1\">" + count + "</a>", view);
            }
            // 未开始 (status=3) 列出还没学计划课程的学员, 与链接上的人数一致
            Assert.Contains("共 " + count + " 条记录", c.Get("/Training/TeacherOperate/Teacher_UserList.aspx?status=3&planid=" + planId));
            // The not-started list for the organisation includes the admin's display name.
            Assert.Contains("系统管理员", c.Get("/Training/TeachingMent/GetTeaching.ashx?status=3&orgid=" + Org));
            // 教学概况的部门报表: 脚本把机构和起止日期交给 GetOrgDataMap.ashx, 答每天 (开始日期起, 结束日期前) 的学分和登录人数 (图的脚本);
            // 管理员今天的登录记在今天下面
            string map = c.Get("/Training/TeachingMent/GetOrgDataMap.ashx?orgid=" + org + "&timestart=" + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd") + "&timeend=" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
            // With today as D, the range D-2 to D+1 yields three labels, D-2, D-1 and D, in "M-d"
            // form; the end date itself is excluded. The trailing comma before "]" is matched as
            // the script renders it.
            Assert.Contains("categories: ['" + DateTime.Today.AddDays(-2).ToString("M-d") + "','" + DateTime.Today.AddDays(-1).ToString("M-d") + "','" + DateTime.Today.ToString("M-d") + "',]", map);
            // The third value is today's login count, which must be at least 1 because this client
            // has just logged in.
            Assert.Matches("name: '登录次数', color: '#3CB371',data: \\[\\d+,\\d+,[1-9]\\d*,\\]", map);
            // No exams are waiting to be marked.
            Assert.Contains("待批改试卷(0)", c.Get("/Training/TeacherOperate/Teacher_Remind.ashx"));
        }

        /// <summary>
        /// Builds an xlsx with three class sheets, imports it with per-subject limits, computes
        /// class results with total-score limits, then checks counts, rates and ranks.
        /// </summary>
        [Fact]
        public void ClassTools_ImportScoresComputeClassResultsAndQueryStudents()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            var book = new XSSFWorkbook();
            // Column titles: three field names plus two subject titles between them, in that
            // order.
            string[] head = { "ToolResuSou_ExamId", "ToolResuSou_Name", "语文", "数学", "ToolResuSou_SumResult" };
            foreach (string cls in new[] { "一班", "二班", "三班" })
            {
                // One sheet per class; the sheet name is the class name the results are grouped
                // by.
                var sheet = book.CreateSheet(cls);
                // Titles sit in row index 2 and data starts at row 3.
                var h = sheet.CreateRow(2);
                for (int i = 0; i < head.Length; i++) h.CreateCell(i).SetCellValue(head[i]);
                // Two students per class. 一班: Chinese 80 and 100, totals 170 and 190. 二班: totals
                // 150 and 150. 三班: totals 90 and 90.
                for (int r = 0; r < 2; r++)
                {
                    var row = sheet.CreateRow(3 + r);
                    row.CreateCell(0).SetCellValue(cls + "-" + r);
                    row.CreateCell(1).SetCellValue("学生" + cls + r);
                    row.CreateCell(2).SetCellValue(cls == "一班" ? 80 + r * 20 : 60);
                    row.CreateCell(3).SetCellValue(cls == "三班" ? 30 : 90);
                    row.CreateCell(4).SetCellValue(cls == "一班" ? 170 + r * 20 : cls == "二班" ? 150 : 90);
                }
            }
            var ms = new MemoryStream();
            book.Write(ms);
            // Every subject gets the same limits: 72, 84, 96 and 108.
            var limits = new Dictionary<string, string> { { "statisticsName", "期中考试" } };
            foreach (string s in new[] { "Chinese", "Math", "English", "Physics", "Chem", "Politics", "History", "Organism", "Geography" })
            { limits["input_" + s + "Pass"] = "72"; limits["input_" + s + "Good"] = "84"; limits["input_" + s + "Fine"] = "96"; limits["input_" + s + "BestFine"] = "108"; }
            Assert.Contains("导入数据成功", MultipartPostBack.Send(c, "/Training/Tool/ImportNowData.aspx", "submitBtn", limits, "imgFile", "scores.xlsx", ms.ToArray()));
            // A name of a single space counts as empty and must be refused.
            limits["statisticsName"] = " ";
            Assert.Contains("不允许有空项", MultipartPostBack.Send(c, "/Training/Tool/ImportNowData.aspx", "submitBtn", limits, "imgFile", "scores.xlsx", ms.ToArray()));

            // The exam id is read from the ClassCompute dropdown by its name.
            string exam = Regex.Match(c.Get("/Training/Tool/ClassCompute.aspx"), "<option value=\"([^\"]+)\">期中考试</option>").Groups[1].Value;
            // Class limits apply to total score. 一班 totals 170 and 190 are both at least 160 (2
            // pass, 100%), and only 190 reaches 180 (1 good, 50%). 二班 totals of 150 fall below
            // 160.
            Assert.Contains("统计成功", c.PostBack("/Training/Tool/ClassCompute.aspx", "submitBtn", new Dictionary<string, string> {
                { "ddl_byExam", exam }, { "input_Pass", "160" }, { "input_Good", "180" }, { "input_Fine", "185" }, { "input_BestFine", "200" } }));
            // 一班: 2 人 总分 360 均分 180, 及格 2 人 100%, 良好 1 人 50%, 综合分 (均分加各率) 第 1 名; 二班: 均分 150, 无人及格, 综合分 150 第 2 名; 三班: 综合分 90 第 3 名
            string result = c.Get("/Training/Tool/ClassResult.aspx");
            Assert.Contains("<td>一班</td><td>2</td><td>360</td><td>180</td><td>2</td><td>100</td><td>1</td><td>50</td>", result);
            // Rank is the last cell of a row: the class name, twelve cells, then the rank.
            Assert.Matches("<td>一班</td>(<td>[^<]*</td>){12}<td>1</td></tr>", result);
            Assert.Contains("<td>二班</td><td>2</td><td>300</td><td>150</td><td>0</td><td>0</td>", result);
            // For 二班, the composite 150 is the cell just before rank 2. 三班 follows the same layout
            // with 90 and rank 3.
            Assert.Matches("<td>二班</td>(<td>[^<]*</td>){11}<td>150</td><td>2</td></tr>", result);
            Assert.Matches("<td>三班</td>(<td>[^<]*</td>){11}<td>90</td><td>3</td></tr>", result);
            // Student "一班-1" is row r=1, whose Chinese score is 80 + 1*20 = 100.
            Assert.Contains("\"ToolResuSou_Chinese\":100", c.Get("/Training/Tool/GetStudentResult.ashx?key=" + Uri.EscapeDataString("一班-1")));
            // The same query from a client with no session must not return score fields.
            Assert.DoesNotContain("ToolResuSou_Chinese", site.NewClient().Get("/Training/Tool/GetStudentResult.ashx?key=" + Uri.EscapeDataString("一班-1"))); // 没登录
            Assert.Contains("学生二班0", c.Get("/Training/Tool/StudentResultQuery.aspx?eK=" + exam + "&cK=" + Uri.EscapeDataString("二班")));
        }

        /// <summary>
        /// Grants a course and an exam to a new member, reads each back by its status (0 courses, 1
        /// exams), and shows that saving courses again replaces only courses.
        /// </summary>
        [Fact]
        public void UserRights_GrantedCoursesAndExamsAreReadBackAndReplaced()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // Course and paper are made with the helpers of the other test classes.
            string cs = LearnPagesTests.NewCourse(c, "Rights Course", "/Resources/Video/intro.mp4", "");
            string ep = ExamTakingTests.NewPaper(c);
            // Creates the member whose rights are set below.
            site.NewMember("rightsuser", "权限用户");
            // 学员列表选一行, "课程权限" 按钮打开该学员的课程权限页, 页里的链接到考试权限页; 勾选后 "保存" 调 AddUserCE.ashx, 打开时 GetUserCE.ashx 勾回已有的
            string students = c.PostBack("/Training/UserStudents/UserStudent_List.aspx", "lbtSearch", new Dictionary<string, string> { { "Searchwhere", "User_Account" }, { "txt_Search", "rightsuser" } });
            // In the student list, the account cell follows an empty cell; the checkbox value is
            // the user id.
            string uid = Regex.Match(students, "value=\"([^\"]+)\" name=\"checkbox\" /></td><td></td><td>rightsuser</td>").Groups[1].Value;
            Assert.NotEqual("", uid);
            string form = c.Get("/Training/UserCE/UserRightCE_Form.aspx?key=" + uid);
            // The form's script saves course rights through AddUserCE.ashx with status=0.
            Assert.Contains("AddUserCE.ashx?status=0&userkey=", form);
            Assert.Contains("value=\"" + cs + "\" name=\"checkbox\" /></td><td>Rights Course</td>", form);
            // Without a session, the handler must not answer "1".
            Assert.NotEqual("1", site.NewClient().Get("/Training/UserCE/AddUserCE.ashx?status=0&userkey=" + uid + "&key=" + cs).Trim()); // 没登录: 不改
            Assert.Equal("1", c.Get("/Training/UserCE/AddUserCE.ashx?status=0&userkey=" + uid + "&key=" + cs).Trim());
            string exams = c.Get("/Training/UserCE/UserRightExam.aspx?key=" + uid);
            // The course-rights form links to that user's exam-rights page.
            Assert.Contains("href=\"UserRightExam.aspx?key=" + uid + "\">考试权限</a>", form);
            Assert.Contains("value=\"" + ep + "\" name=\"checkbox\" /></td><td>新建试卷</td>", exams);
            Assert.Contains("AddUserCE.ashx?status=1&userkey=", exams);
            // status=1 saves exam rights for the same user.
            Assert.Equal("1", c.Get("/Training/UserCE/AddUserCE.ashx?status=1&userkey=" + uid + "&key=" + ep).Trim());
            // The course list must not contain the exam id, so the two rights kinds are stored
            // apart.
            string courses = c.Get("/Training/UserCE/GetUserCE.ashx?status=0&key=" + uid);
            Assert.Contains("\"CEId\":\"" + cs + "\"", courses);
            Assert.DoesNotContain(ep, courses);
            Assert.Contains("\"CEId\":\"" + ep + "\"", c.Get("/Training/UserCE/GetUserCE.ashx?status=1&key=" + uid));
            Assert.DoesNotContain(ep, site.NewClient().Get("/Training/UserCE/GetUserCE.ashx?status=1&key=" + uid)); // 没登录
            // 再次保存替换原有课程权限, 考试权限不受影响
            string cs2 = LearnPagesTests.NewCourse(c, "Rights Course Two", "/Resources/Video/intro.mp4", "");
            // Saving course rights again with only cs2 drops cs; the exam right from status=1 is
            // checked to remain.
            c.Get("/Training/UserCE/AddUserCE.ashx?status=0&userkey=" + uid + "&key=" + cs2);
            courses = c.Get("/Training/UserCE/GetUserCE.ashx?status=0&key=" + uid);
            Assert.Contains(cs2, courses);
            Assert.DoesNotContain(cs, courses);
            Assert.Contains(ep, c.Get("/Training/UserCE/GetUserCE.ashx?status=1&key=" + uid));
        }

        /// <summary>
        /// Posts a member message, replies as admin, reads the reply back from the member's JSON,
        /// then sends and checks a one-time SMS code.
        /// </summary>
        [Fact]
        public void Messages_AreRepliedAndSmsCodesAreSentAndChecked()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // Posting a message answers "100".
            Assert.Equal("100", c.Post("/Member/iMessage.ashx", new Dictionary<string, string> { { "action", "msg" }, { "imsg", "下周停课通知" } }).Trim());
            // The list row shows "speaker：content" with a full-width colon; the message id comes
            // from the checkbox before it.
            string msgId = Regex.Match(c.Get("/Training/UserMessige/Messige_List.aspx"), "value=\"([^\"]+)\" name=\"checkbox\" />[^<]*：下周停课通知").Groups[1].Value;
            Assert.Contains("回复成功", c.PostBack("/Training/UserMessige/Message_replay.aspx?key=" + msgId, "Save", new Dictionary<string, string> { { "Shares_AnswerContext", "收到" } }));
            // The reply is shown after the message as "[对系统管理员(admin)说]：" followed by the reply
            // text.
            Assert.Matches("下周停课通知.*\\[对系统管理员\\(admin\\)说\\]：</font>收到", c.Get("/Training/UserMessige/Messige_List.aspx"));
            // 发表人在会员中心读回复: 页面脚本取 GetMessige.ashx (data 为我发表的信息, senddata 为回复, Send_FID 是信息编号)
            string mine = c.Get("/Training/UserMessige/GetMessige.ashx?PageSize=10&PageIndex=1&orderfile=Messige_Date&ordertype=desc");
            // The message appears in the sender's own data.
            Assert.Contains("下周停课通知", mine);
            // The rows are a JSON string inside the JSON answer, so their quotes arrive escaped as
            // \" and are matched that way.
            Assert.Contains("\\\"Send_FID\\\":\\\"" + msgId + "\\\",\\\"Send_Content\\\":\\\"收到\\\"", mine);

            // 短信验证码: 发到用户的手机 (短信网关替身记下短信), 输对通过, 输错不通过
            site.NewMember("smsuser", "短信用户", "13800002222"); // 注册表单的手机号
            // Sending and checking codes need no login.
            var phone = site.NewClient();
            // An unknown account answers "1"; an account with a phone answers "0" and sends a
            // code.
            Assert.Equal("1", phone.Get("/WebService/SendMessage.ashx?action=SendOut&account=nobody").Trim());
            Assert.Equal("0", phone.Get("/WebService/SendMessage.ashx?action=SendOut&account=smsuser").Trim());
            // Each sent SMS is a line in App_Data/SmsGateway.log under the site root. The last
            // line is this send: tab-separated, with the phone number, and the six-digit code at
            // the end.
            string[] log = File.ReadAllLines(Path.Combine(site.SiteRoot, "App_Data", "SmsGateway.log"));
            string last = log[log.Length - 1];
            Assert.Contains("\t13800002222\t", last);
            string code = Regex.Match(last, "(\\d{6})\\s*$").Groups[1].Value;
            // A wrong code answers "1" and must not use up the real code; the correct one then
            // answers "0".
            Assert.Equal("1", phone.Get("/WebService/SendMessage.ashx?action=GetCheck&account=smsuser&phonepwd=000000x").Trim());
            Assert.Equal("0", phone.Get("/WebService/SendMessage.ashx?action=GetCheck&account=smsuser&phonepwd=" + code).Trim());
            Assert.Equal("2", phone.Get("/WebService/SendMessage.ashx?action=GetCheck&account=smsuser&phonepwd=" + code).Trim()); // 用过的验证码作废
        }
    }
}
