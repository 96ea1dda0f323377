/*
 * Covers exam taking end to end through an admin client. NewPaper posts two 50-point single-choice
 * questions and returns the new paper id. TakeExam starts an attempt on that paper, answers both
 * questions and submits, so with the default second answer the first question is right and the
 * second wrong, for 50 of 100. The tests here and in ExamMoreTests build on these two helpers and
 * then check reports, result pages, manual grading, import and export, statistics and competitions
 * against that known score. Passing a plan or competition id to TakeExam attaches the attempt to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>考试: 参加考试与交卷、批改、导入导出与打印、考试统计、考试竞赛</summary>
    [Collection("Site")]
    public class ExamTakingTests
    {
        private readonly SiteFixture site;
        public ExamTakingTests(SiteFixture site) { this.site = site; }

        /// <summary>快速出卷 (AddQuestions.ashx, 与题库页相同): 两道单选题各 50 分, 答案 B 和 D; 返回试卷编号</summary>
        internal static string NewPaper(SiteClient admin)
        {
            // Answers are option letters: B is the option "2" and D is the option "4", which makes
            // both questions correct arithmetic.
            const string array = "[{\"Type\":\"单选题\",\"Score\":\"50\",\"Dis\":\"\",\"Title\":[\"1+1=?\"],\"Answer\":[\"B\"],\"Option\":[\"1\",\"2\",\"3\",\"4\"]},"
                + "{\"Type\":\"单选题\",\"Score\":\"50\",\"Dis\":\"\",\"Title\":[\"2+2=?\"],\"Answer\":[\"D\"],\"Option\":[\"1\",\"2\",\"3\",\"4\"]}]";
            string r = admin.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> { { "array", array }, { "pageType", "false" } });
            // If the reply has no epId, the failed Match gives an empty string rather than
            // throwing, so callers get "" back.
            return Regex.Match(r, "\"epId\":\"([0-9a-f-]{36})\"").Groups[1].Value;
        }

        /// <summary>开始考试 (CreateExam.ashx), 在考试页答题 (ReplyQuesion.ashx): 第一题答 B, 第二题答 second; 交卷 (Report.aspx, 带试卷编号 exam) 返回报告页; out 成绩编号和题目编号</summary>
        internal static string TakeExam(SiteClient user, string paper, out string resultKey, out string[] questions, string plan = null, string second = "A")
        {
            // The same EPKey suffix goes to both CreateExam and Report, so the attempt and the
            // submitted report belong to the same plan or competition.
            string ep = plan == null ? "" : "&EPKey=" + plan;
            // CreateExam answers with the bare result key, which is trimmed and checked to be a
            // GUID.
            resultKey = user.Get("/Training/Exam/CreateExam.ashx?ExamKey=" + paper + ep).Trim();
            Assert.Matches("^[0-9a-f-]{36}$", resultKey);
            string exam = user.Get("/Training/Exam/Examination.aspx?HashKey=" + resultKey);
            // Question ids are read in page order from data-key attributes; exactly two are
            // expected because NewPaper creates two.
            var keys = Regex.Matches(exam, "class=\"ques_Context\" data-key=\"([0-9a-f-]{36})\"");
            Assert.Equal(2, keys.Count);
            questions = new[] { keys[0].Groups[1].Value, keys[1].Groups[1].Value };
            // Example: with second = "A", B earns 50 and A against D earns 0, giving score 50 and
            // accuracy 50%; passing "D" would give 100.
            string[] replies = { "B", second };
            for (int i = 0; i < 2; i++)
                Assert.StartsWith((i + 1) + ",", user.Post("/Training/Exam/ReplyQuesion.ashx", new Dictionary<string, string> {
                    { "resultKey", resultKey }, { "queKey", questions[i] }, { "replay", replies[i] }, { "overplus", "119:30" }, { "index", (i + 1).ToString() } }));
            // Requesting the report with the paper id submits the attempt and returns the report
            // page.
            return user.Get("/Training/Exam/Report.aspx?key=" + resultKey + "&overplus=119:00&exam=" + paper + ep);
        }

        [Fact]
        public void TakeExam_ReportScoresAnswersAndHistoryListsIt()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string paper = NewPaper(admin);
            string intro = admin.Get("/Training/Exam/ExamIntroduce.aspx?ExamKey=" + paper);
            // The introduction counts the paper's two questions and links to the start handler for
            // this paper.
            Assert.Contains("题数: <span id=\"Exam_SumCount\">2</span>", intro);
            Assert.Contains("CreateExam.ashx?ExamKey=" + paper, intro);

            string resultKey; string[] q;
            string report = TakeExam(admin, paper, out resultKey, out q);
            Assert.Contains("<span id=\"score\">50</span>", report);
            Assert.Contains("<span id=\"accuracy\">50%</span>", report);
            // A score of 50 on this paper is reported as not passed.
            Assert.Contains("未通过", report);

            string result = admin.Get("/Training/Exam/ResultExam.aspx?HashKey=" + resultKey);
            // The result page lists each question with the given and the correct answer: B against
            // B, then A against D.
            Assert.Contains("你的答案：B&nbsp;&nbsp;正确答案：B", result);
            Assert.Contains("你的答案：A&nbsp;&nbsp;正确答案：D", result);

            // The ddl_PpType value "0" is sent with the query button, and the new attempt must
            // appear among the history checkboxes.
            string history = admin.PostBack("/Training/Exam/ExamHistory.aspx", "btnQuery", new Dictionary<string, string> { { "ddl_PpType", "0" } });
            Assert.Contains("value=\"" + resultKey + "\"", history);
            // 答卷统计 (菜单): 每份试卷的答卷数、通过数、平均分、最高分
            Assert.Contains("value=\"" + paper + "\" name=\"checkbox\" /></td><td>新建试卷</td><td>1</td><td>0</td><td>50</td><td>50</td>", admin.Get("/Training/Tool/CountAnswerNum.aspx"));
            string mobile = admin.Get("/Training/Exam/ResultExam_mobile.aspx?HashKey=" + resultKey);
            Assert.Contains("√</abbr>&nbsp;你的答案：B", mobile);
            Assert.Contains("×</abbr>&nbsp;你的答案：A", mobile);
            // 练习页: 每题带隐藏的答案, 作答后脚本显示对 (a1_) 或错 (a2_)
            Assert.Contains("<span class=\"answer\" id=\"a_1\" style=\"display:none;\">B</span>", admin.Get("/Training/Exam/Practise.aspx?EKey=" + paper));

            // 多选题: 考试页把勾选的选项按答案的写法 ("B、D") 提交; 试卷的考后策略 (试卷列表行的"成绩策略") 交卷后显示
            string multi = Regex.Match(admin.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> { { "pageType", "false" }, { "array",
                "[{\"Type\":\"多选题\",\"Score\":\"100\",\"Dis\":\"\",\"Title\":[\"Even numbers?\"],\"Answer\":[\"B、D\"],\"Option\":[\"1\",\"2\",\"3\",\"4\"]}]" } }), "\"epId\":\"([0-9a-f-]{36})\"").Groups[1].Value;
            Assert.Contains("ExaminationPaper_StrategyForm.aspx?ExamKey=" + multi + "\">成绩策略</a>", admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx"));
            // IsShow 1 with the text makes the strategy show after submission; the report below
            // must include the text.
            Assert.Contains("操作成功", admin.PostBack("/Training/TrainingTest/ExaminationPaper_StrategyForm.aspx?ExamKey=" + multi, "Save", new Dictionary<string, string> { { "IsShow", "1" }, { "Textarea1", "请复习第三章" } }));
            string key = admin.Get("/Training/Exam/CreateExam.ashx?ExamKey=" + multi).Trim();
            string exam = admin.Get("/Training/Exam/Examination.aspx?HashKey=" + key);
            Assert.Contains("&exam=" + multi, exam);
            // The multiple-choice question is picked by data-type="2"; this reply uses index 0 and
            // its answer is not checked.
            admin.Post("/Training/Exam/ReplyQuesion.ashx", new Dictionary<string, string> { { "resultKey", key }, { "replay", "B、D" }, { "overplus", "119:30" }, { "index", "0" },
                { "queKey", Regex.Match(exam, "class=\"ques_Context\" data-key=\"([0-9a-f-]{36})\" data-type=\"2\"").Groups[1].Value } });
            string strategy = admin.Get("/Training/Exam/Report.aspx?key=" + key + "&overplus=119:00&exam=" + multi);
            // Sending both correct letters earns the full 100.
            Assert.Contains("<span id=\"score\">100</span>", strategy);
            Assert.Contains("请复习第三章", strategy);

            // 作业页 (Practise_List?type=1 链到 ExamSchoolAssignment): 判断题是 A/B 单选框, 选 A (对) 后报告页记分, 成绩页记为答对
            string judge = Regex.Match(admin.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> { { "pageType", "false" }, { "array",
                "[{\"Type\":\"判断题\",\"Score\":\"100\",\"Dis\":\"\",\"Title\":[\"1+1=2?\"],\"Answer\":[\"对\"],\"Option\":[\"对\",\"错\"]}]" } }), "\"epId\":\"([0-9a-f-]{36})\"").Groups[1].Value;
            // The homework page provides its own result key in a script variable, so no CreateExam
            // call is made.
            string homework = admin.Get("/Training/Exam/ExamSchoolAssignment.aspx?EKey=" + judge);
            string hwKey = Regex.Match(homework, "var resultKey = '([0-9a-f-]{36})'").Groups[1].Value;
            // The question id is the name of the radio input whose data is A and whose label reads
            // A、对, so the reply "A" stands for 对.
            admin.Post("/Training/Exam/ReplyQuesion.ashx", new Dictionary<string, string> { { "resultKey", hwKey }, { "replay", "A" }, { "overplus", "59:30" }, { "index", "0" },
                { "queKey", Regex.Match(homework, "name=\"([0-9a-f-]{36})\" id=\"[^\"]+\" data=\"A\"/><label for=\"[^\"]+\">A、对</label>").Groups[1].Value } });
            // The report is requested without an exam parameter, and the judgment answer still
            // scores 100.
            Assert.Contains("<span id=\"score\">100</span>", admin.Get("/Training/Exam/Report.aspx?key=" + hwKey + "&overplus=59:00"));
            Assert.Contains("√</abbr>&nbsp;你的答案：对&nbsp;&nbsp;正确答案：对", admin.Get("/Training/Exam/ResultExam.aspx?HashKey=" + hwKey));
            Assert.Contains("√</abbr>&nbsp;你的答案：对&nbsp;&nbsp;正确答案：对", admin.Get("/Training/Exam/ResultExam_mobile.aspx?HashKey=" + hwKey));
        }

        [Fact]
        public void CorrectExam_ManualScoreRecomputesResultAndListsItAsCorrected()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string resultKey; string[] q;
            TakeExam(admin, NewPaper(admin), out resultKey, out q);
            // The isThrough=1 filter selects 已手动评改, and the fresh attempt is not listed there yet.
            string before = admin.Get("/Training/Exam/CorrectExam_List.aspx?isThrough=1");
            Assert.Contains("<option selected=\"selected\" value=\"1\">已手动评改</option>", before);
            Assert.DoesNotContain(resultKey, before);

            // Without a score the handler returns -1; given 50 for the wrongly answered second
            // question it returns 1.
            Assert.Equal("-1", admin.Post("/Training/Exam/CorrectExamHandle.ashx", new Dictionary<string, string> { { "HashKey", resultKey }, { "quesionKey", q[1] } }).Trim());
            Assert.Equal("1", admin.Post("/Training/Exam/CorrectExamHandle.ashx", new Dictionary<string, string> { { "HashKey", resultKey }, { "quesionKey", q[1] }, { "score", "50" } }).Trim());
            // With action=correct the report recomputes the total, 50 + 50 = 100, and shows it as
            // passed.
            string report = admin.Get("/Training/Exam/Report.aspx?key=" + resultKey + "&action=correct");
            Assert.Contains("<span id=\"score\">100</span>", report);
            Assert.Contains("已通过", report);

            string list = admin.Get("/Training/Exam/CorrectExam_List.aspx?isThrough=1");
            // The attempt now appears on the manually-corrected list with 100 and a pass.
            Assert.Matches("value=\"" + resultKey + "\" name=\"checkbox\" /></td><td>[^<]*</td><td>[^<]*</td><td>100</td><td>通过</td>", list);
        }

        [Fact]
        public void ImportQuestionsFromExcel_ThenExportAndPrintAnAnsweredPaper()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            // Excel 导入: 上传的试题先待确认 (ExamImport_List), 确认后进入题库
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            // The header row names the import columns; the single question has two options, and
            // its answer A is Paris.
            string[][] rows = {
                new[] { "题目编号", "题目", "题目类型", "试题分类", "答案", "分数", "知识说明", "选项A", "选项B", "F_ID" },
                new[] { "1", "Imported capital of France?", "单选题", "Import geography", "A", "10", "", "Paris", "Rome", "0" } };
            for (int r = 0; r < rows.Length; r++) { var row = sheet.CreateRow(r); for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]); }
            var ms = new System.IO.MemoryStream();
            book.Write(ms);
            var content = new System.Net.Http.MultipartFormDataContent();
            content.Add(new System.Net.Http.ByteArrayContent(ms.ToArray()), "FileUpload1", "questions.xlsx");
            // A successful upload answers with text starting "0|".
            Assert.StartsWith("0|", admin.Post("/Training/Exam/ExamImport.aspx", content));

            const string list = "/Training/Exam/GetExamImport_List.ashx";
            string staged = admin.Post(list, new Dictionary<string, string> { { "action", "Get" } });
            // The [^}]* part keeps the match inside one JSON object, so the id returned belongs to
            // the imported question.
            string id = Regex.Match(staged, "\"Questions_Id\":\"([0-9a-f-]{36})\",[^}]*Imported capital of France").Groups[1].Value;
            Assert.NotEqual("", id);
            // The question bank query takes the id in single quotes and returns [] while the
            // question is still staged.
            string bank = "/Training/TrainingTest/GetQuestionList.ashx?aT=3&kL=" + Uri.EscapeDataString("'" + id + "'");
            Assert.Equal("[]", admin.Get(bank).Trim());
            // action=All confirms every staged question and returns how many were confirmed, at
            // least 1.
            Assert.Matches("^[1-9][0-9]*$", admin.Post(list, new Dictionary<string, string> { { "action", "All" } }).Trim()); // 确认的条数 (待确认的全部)
            Assert.Contains("Imported capital of France?", admin.Get(bank));
            staged = admin.Post(list, new Dictionary<string, string> { { "action", "Get" } });
            // After confirming, Get still returns its eachnum object but no longer contains the
            // id.
            Assert.StartsWith("{\"eachnum\":[", staged);
            Assert.DoesNotContain(id, staged);

            // 导出与打印一份答过的试卷
            string resultKey; string[] q;
            TakeExam(admin, NewPaper(admin), out resultKey, out q);
            Assert.DoesNotContain("1+1=?", site.NewClient().Get("/Training/Exam/ExamExport.ashx?key=" + resultKey)); // 没登录: 不导出
            var export = admin.Http.GetAsync("/Training/Exam/ExamExport.ashx?key=" + resultKey).Result; // 字符集写作 "UTF8", 按字节读
            Assert.Equal("application/ms-excel", export.Content.Headers.ContentType.MediaType);
            string xls = System.Text.Encoding.UTF8.GetString(export.Content.ReadAsByteArrayAsync().Result);
            // Each exported row holds the question, the correct answer and the given answer with a
            // mark: B--√ for the first, A--× for the second.
            Assert.Contains("<td>1+1=?</td><td>B</td><td>B--√</td>", xls);
            Assert.Contains("<td>2+2=?</td><td>D</td><td>A--×</td>", xls);
            string print = admin.Get("/Training/Exam/ExamPrint.aspx?key=" + resultKey);
            // The print page shows the score of 50 and lists the correct answer of question 2 as
            // D.
            Assert.Contains("学员成绩:50分", print);
            Assert.Contains("<li>2、D</li>", print);
        }

        [Fact]
        public void ExamStatistics_ByPaperByDepartmentAndPlanExport()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string paper = NewPaper(admin);
            // 考试计划 (表单) 指派给管理员所在部门 (种子数据的 "总部")
            admin.PostBack("/Training/ExamPlan/ExamPlan_Form.aspx", null, new Dictionary<string, string> {
                { "ExamPlan_Name", "Stats plan" }, { "ExamPlan_State", "1" }, { "users", "00000000-0000-0000-0000-0000000000a1|所属部门|总部" },
                { "checkbox_cs", "0|" + paper }, { "checkbox_name_0", "新建试卷" } });
            string plan = Regex.Match(admin.Get("/Training/ExamPlan/MyExamPlan_List.aspx"), "getExamList\\('" + paper + "','([^']+)'\\)").Groups[1].Value;
            Assert.NotEqual("", plan);
            Assert.Contains("CreateExam.ashx?ExamKey=" + paper, admin.Get("/Training/Exam/ExamIntroduce.aspx?ExamKey=" + paper + "&EPKey=" + plan));
            string resultKey; string[] q;
            // The plan id goes in as EPKey, so the report links to the plan's personal results.
            string report = TakeExam(admin, paper, out resultKey, out q, plan);
            // 成绩报告链到个人考试分析 (Exam_PersonalData?HashKey=成绩) 和考试计划个人成绩 (ExamPlan_PersonalData?EPkey=计划)
            Assert.Contains("<a href=\"Exam_PersonalData.aspx?HashKey=" + resultKey + "\">个人考试分析</a>", report);
            Assert.Contains("正确率: 50", admin.Get("/Training/Exam/Exam_PersonalData.aspx?HashKey=" + resultKey));
            Assert.Contains("<a href=\"/Training/DataStatistics/ExamPlan_PersonalData.aspx?EPkey=" + plan + "\">考试计划个人成绩</a>", report);
            Assert.Contains("<h3>Stats plan - 系统管理员</h3>", admin.Get("/Training/DataStatistics/ExamPlan_PersonalData.aspx?EPkey=" + plan));
            Assert.Contains("<h3>Stats plan - Stats Student</h3>", site.NewMember("statsstudent", "Stats Student").Get("/Training/DataStatistics/ExamPlan_PersonalData.aspx?EPkey=" + plan + "&UserId=48f3889c-af8d-401f-ada2-c383031af92d"));
            // 手机: 主页的底部菜单 -> 个人 -> 我的考试 列出计划里的试卷, 开始考试进入手机版考试说明
            Assert.Contains("href='/Training/Exam/ExamIntroduceMoblie.aspx?ExamKey=" + paper + "&EPKey=" + plan + "'", admin.Get("/Training/ExamPlan/MyExamPlan_ListMoblie.aspx"));

            string byPaper = admin.Get("/Training/Exam/ExamStatisticsList.aspx");
            // The by-paper row reads 50, 50, 1, 0 for this paper's single attempt.
            Assert.Matches("key=" + paper + "'>新建试卷</a></td><td[^>]*>50</td><td[^>]*>50</td><td[^>]*>1</td><td[^>]*>0</td>", byPaper);
            string byGroup = admin.Get("/Training/Exam/ExamStatisticsListByUserGroup.aspx?key=" + paper);
            // The department cell is 总部, the department the plan was assigned to, with 50 next to
            // it.
            Assert.Matches("<td title='组织机构' >总部</td><td[^>]*>50</td>", byGroup);
            // The header and the first body row must have the same number of td cells, so the
            // department table's columns line up.
            Assert.Equal(Regex.Matches(Regex.Match(byGroup, "<thead>.*?</thead>").Value, "<td").Count, Regex.Matches(Regex.Match(byGroup, "<tbody><tr>.*?</tr>").Value, "<td").Count);
            // 考试进度页: 勾选计划列出其 (部门的) 考试人员和最好成绩 (ExamPlan_UserList.ashx)
            Assert.Contains("/Training/ExamPlan/ExamPlan_UserList.ashx?key=", admin.Get("/Training/ExamPlan/UserController/ExamSchedule_List.aspx"));
            // The plan's user list reports admin's best score, 50, with the user nested under
            // SiteUser.
            Assert.Matches("\"Result_SumScore\":50,[^{]*\"SiteUser\":\\{[^}]*\"User_Account\":\"admin\"", admin.Get("/Training/ExamPlan/ExamPlan_UserList.ashx?key=" + plan));
            // 计划成绩统计页导出多于一页的数据时, 脚本按页面的查询条件取整张表 (ExportExcel.ashx), 只列计划的人员 (不列别的部门的学员)
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            PlatformTests.ImportStudent(admin, tag, "out" + tag, "Other" + tag);
            Assert.Contains("/Training/DataStatistics/ExportExcel.ashx?exam=", admin.Get("/Training/DataStatistics/DataList.aspx?key=" + plan));
            string export = admin.Get("/Training/DataStatistics/ExportExcel.ashx?exam=" + plan + "&ClassInfo=&name=&Province=" + Uri.EscapeDataString("选项省")
                + "&City=" + Uri.EscapeDataString("选项市") + "&Area=" + Uri.EscapeDataString("选项区"));
            Assert.Contains("<td>Stats plan</td>", export);
            Assert.Contains("新建试卷--50", export);
            // Nothing built from the tag may appear, so the student from the other department is
            // left out of the plan export.
            Assert.DoesNotContain("Name" + tag, export);
        }

        [Fact]
        public void ExamCompetition_CreateListTakeAndRank()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string paper = NewPaper(admin);
            // 竞赛表单: 点课程分类列出其试卷 (GetExamTable.ashx), 勾选的试卷进 checkbox_cs / checkbox_name_序号
            Assert.Contains("/Training/ExamPlan/GetExamTable.ashx?key=", admin.Get("/Training/ExamPlan/ExamCompet_Form.aspx"));
            // A type-0 competition with a limit of 10, one user and one paper, in the same field
            // format as the plan form.
            string saved = admin.PostBack("/Training/ExamPlan/ExamCompet_Form.aspx", null, new Dictionary<string, string> {
                { "ExamCompet_Name", "Spring Contest" }, { "ExamCompet_State", "1" }, { "ExamCompet_type", "0" }, { "ExamCompet_MaxUserCount", "10" },
                { "SortIndex", "0" }, { "users", "48f3889c-af8d-401f-ada2-c383031af92d|用户|admin" }, { "checkbox_cs", "0|" + paper }, { "checkbox_name_0", "新建试卷" } });
            Assert.Contains("操作成功", saved);
            // 未选参赛人员 / 未选试卷: 页面的提示, 不出错
            Assert.Contains("用户数量超出限制", admin.PostBack("/Training/ExamPlan/ExamCompet_Form.aspx", null, new Dictionary<string, string> {
                { "ExamCompet_Name", "Empty Contest" }, { "ExamCompet_State", "1" }, { "ExamCompet_type", "0" }, { "SortIndex", "0" }, { "users", "" }, { "checkbox_cs", "0|" + paper }, { "checkbox_name_0", "新建试卷" } }));
            // Without checkbox_cs the form asks for a paper. Both rejected saves use a different
            // name, so the scrape below finds only Spring Contest.
            Assert.Contains("请选择试卷", admin.PostBack("/Training/ExamPlan/ExamCompet_Form.aspx", null, new Dictionary<string, string> {
                { "ExamCompet_Name", "Empty Contest" }, { "ExamCompet_State", "1" }, { "ExamCompet_type", "0" }, { "SortIndex", "0" }, { "users", "48f3889c-af8d-401f-ada2-c383031af92d|用户|admin" } }));
            string compet = Regex.Match(admin.Get("/Training/ExamPlan/ExamCompet_List.aspx"), "value=\"([0-9a-f-]{36})\" name=\"checkbox\" /></td><td>Spring Contest</td>").Groups[1].Value;
            Assert.NotEqual("", compet);

            // The competition list passes the paper id and the competition id to getExamList.
            Assert.Contains("getExamList('" + paper + "','" + compet + "',10)", admin.Get("/Training/ExamCompet/MyExamCompet_List.aspx"));
            string resultKey; string[] q;
            // The competition id is passed where a plan id goes, so CreateExam and Report get it
            // as EPKey.
            TakeExam(admin, paper, out resultKey, out q, compet);
            // The results row shows rank 1, the competition, the paper and the score of 50.
            Assert.Matches("value=\"" + resultKey + "\" name=\"checkbox\" /></td><td>1</td><td>Spring Contest</td><td>新建试卷</td><td>[^<]*</td><td>50</td>",
                admin.Get("/Training/ExamCompet/CompetResult.aspx"));
        }
    }
}
