/*
 * Runs the training site end to end over HTTP. Questions posted through the editor handler create
 * a paper. That paper is then named, listed, scored, taken, assigned to a knowledge point, mixed
 * into random papers, deleted, and finally attached to exam plans that users see in their lists
 * and in the APP task handler. Each test logs in its own client from the shared fixture and tags
 * its data with a fresh GUID fragment, so names from earlier runs or other tests never collide.
 * Every check is a substring or regex match on rendered HTML or JSON, so any markup change in
 * those pages breaks these assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>题库、试卷、考试计划: 试题 -> 试卷 -> 考试计划 -> 我的考试</summary>
    [Collection("Site")]
    public class QuestionPaperPlanTests
    {
        /// <summary>
        /// xUnit injects one instance per "Site" collection, so tests share the site and its data;
        /// uniqueness of names is what keeps their searches apart.
        /// </summary>
        private readonly SiteFixture site;
        public QuestionPaperPlanTests(SiteFixture site) { this.site = site; }

        /// <summary>题库编辑器的提交 (AddQuestions.ashx): 一道单选题和一道判断题 (照编辑器说明写: 选项 对/错, 答案：A, 编辑器存作 对), 生成试卷; 返回试卷编号</summary>
        internal static string AddQuestions(SiteClient admin, string title)
        {
            // An empty Id makes each entry a new question. The scores 60 and 40 add to the 100
            // that SavePaper sends as the total and that the exam report is expected to show. The
            // title is spliced in raw, so callers pass text without double quotes or backslashes.
            string array = "[{\"Id\":\"\",\"Type\":\"单选题\",\"Score\":\"60\",\"Dis\":\"\",\"Title\":[\"" + title + "\"],\"Answer\":[\"B\"],\"Option\":[\"1\",\"2\",\"3\"]},"
                + "{\"Id\":\"\",\"Type\":\"判断题\",\"Score\":\"40\",\"Dis\":\"\",\"Title\":[\"" + title + " 对吗\"],\"Answer\":[\"对\"],\"Option\":[\"对\",\"错\"]}]";
            string r = admin.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> { { "array", array }, { "pageType", "false" } });
            // The handler signals success with an empty msg field rather than a status code.
            Assert.Contains("\"msg\":\"\"", r);
            // Takes the 36-character id from epId. If it is absent the group value is empty and
            // the failure only shows up in a later assertion.
            return Regex.Match(r, "\"epId\":\"([0-9a-f-]{36})\"").Groups[1].Value;
        }

        /// <summary>
        /// Posts the paper form's Save postback with a fixed type and a total of 100. It returns
        /// the page so callers can assert either 操作成功 or a validation message, such as a duplicate
        /// name or a pass score above 100.
        /// </summary>
        internal static string SavePaper(SiteClient admin, string paper, string name, string pass)
        {
            return admin.PostBack("/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=" + paper, "Save", new Dictionary<string, string> {
                { "Examination_Name", name }, { "Examination_EpTypeId", "d1c3024d-ff70-4bd2-9c92-25fc20910603" }, { "Examination_PassScore", pass }, { "Examination_SumScore", "100" } });
        }

        [Fact]
        public void QuestionBank_AddEditTagAndSearch()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            // Eight hex characters keep the title unique, so the keyword search below returns this
            // question only.
            string title = "题库题" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string paper = AddQuestions(admin, title);
            // 题库查询 (编辑器页 "从题库选题": 关键字、分类、难度、题型、标签, 第 1 页)
            Assert.Contains("/Training/TrainingTest/GetQuestionList.ashx?", admin.Get("/Training/TrainingTest/TrainingTest_AddQuestions.aspx"));
            // Shared query prefix; each use appends its own tag filter and keyword.
            const string bank = "/Training/TrainingTest/GetQuestionList.ashx?iD=1&tY=&rank=-1&items_type=0";
            string found = admin.Get(bank + "&items_tag=-1&kW=" + Uri.EscapeDataString(title));
            // The closing quote after the title means only the single-choice question matches,
            // because the judgement question's title carries the extra " 对吗".
            string id = Regex.Match(found, "\"Questions_Id\":\"([0-9a-f-]{36})\",\"Questions_Title\":\"" + title + "\"").Groups[1].Value;
            Assert.NotEqual("", id);

            // 修改试题 (试卷列表的链接): 页面把试题连同本卷分数恢复成文本 (queObj(...)), 改后按文本原样提交, 分数不变
            Assert.Contains("/Training/TrainingTest/EditQuestionByExam.aspx?exKey=" + paper, admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx"));
            string page = admin.Get("/Training/TrainingTest/EditQuestionByExam.aspx?exKey=" + paper);
            // Groups: 1 type digit, 2 title, 3–5 up to three options (each unmatched when the page
            // writes null), 6 answer, 7 question id, 8 this paper's score.
            var restored = Regex.Matches(page, "new queObj\\('(\\d)', '([^']*)', (?:'([^']*)'|null), (?:'([^']*)'|null), (?:'([^']*)'|null), [^']*'([^']*)', '[^']*', '([0-9a-f-]{36})',(\\d+)\\)");
            // The two questions come back in insertion order, so the single-choice question is
            // first with 60 and the judgement question second with 40.
            Assert.Equal(2, restored.Count);
            Assert.Equal("60", restored[0].Groups[8].Value);
            Assert.Equal("40", restored[1].Groups[8].Value);
            var sent = new List<string>();
            foreach (Match q in restored)
            {
                // Only the question found in the bank gets the new title (suffix 改) and answer C;
                // the judgement question goes back with its restored title and answer.
                string t = q.Groups[7].Value == id ? title + "改" : q.Groups[2].Value, a = q.Groups[7].Value == id ? "C" : q.Groups[6].Value;
                // Null options have Success false and drop out, giving three options for the
                // single-choice question and two for the judgement question.
                string options = string.Join(",", new[] { q.Groups[3], q.Groups[4], q.Groups[5] }.Where(o => o.Success).Select(o => "\"" + o.Value + "\""));
                // Digit 1 maps to 单选题 and anything else to 判断题, which only covers the two types
                // this paper holds.
                sent.Add("{\"Id\":\"" + q.Groups[7].Value + "\",\"Type\":\"" + (q.Groups[1].Value == "1" ? "单选题" : "判断题") + "\",\"Dis\":\"\",\"Title\":[\"" + t + "\"],\"Answer\":[\"" + a
                    + "\"],\"Option\":[" + options + "],\"Score\":\"" + q.Groups[8].Value + "\"}");
            }
            // The save handler reports success as an empty success field. The Score values are
            // resent unchanged, which is why the question list below still shows 60.
            Assert.Contains("\"success\":\"\"", admin.Post("/Training/TrainingTest/SaveQuestionByEdit.ashx", new Dictionary<string, string> { { "array", "[" + string.Join(",", sent) + "]" }, { "pageType", "false" }, { "exKey", paper } }));
            // Tags are one comma-separated string saved against the bank question's id.
            Assert.Contains("操作成功", admin.PostBack("/Training/TrainingTest/Questions_Tags.aspx?key=" + id, "Save", new Dictionary<string, string> { { "txtResult_Discription", "代数,几何" } }));

            // An empty keyword with tag 几何 must still return the edited title and answer C,
            // proving the edit and the tag both persisted.
            string byTag = admin.Get(bank + "&kW=&items_tag=几何");
            Assert.Contains("\"Questions_Title\":\"" + title + "改\",\"Questions_Answer\":\"C\"", byTag);
            Assert.Contains("value=\\u0027几何\\u0027", admin.Get("/Training/TrainingTest/GetQuestionList.ashx?aT=4"));
            string inPaper = admin.Get("/Training/TrainingTest/Question_List.aspx?examId=" + paper);
            Assert.Contains("<td>" + title + "改</td><td>单选题</td><td>60</td>", inPaper);
            Assert.Contains("<td>" + title + " 对吗</td>", inPaper);

            // An empty array is rejected with 数据格式异常 instead of creating an empty paper.
            Assert.Contains("数据格式异常", admin.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> { { "array", "[]" }, { "pageType", "false" } }));
        }

        [Fact]
        public void Papers_NamedListedRandomAndRulesChecked()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string name = "组卷" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string paper = AddQuestions(admin, name + "题");
            Assert.Contains("操作成功", SavePaper(admin, paper, name, "60"));
            string list = admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx");
            // Expected row: checkbox with the paper id, then name, type, 2 questions, total 100
            // and pass score 60.
            Assert.Contains("value=\"" + paper + "\" name=\"checkbox\" /></td><td>" + name + "</td><td>统考</td><td>2</td><td>100</td><td>60</td>", list);

            // 成绩策略: 试卷行里的链接 (带 ExamKey); 交卷后成绩报告显示策略内容. 判断题在考试页是 Y/N 单选, 答 Y (对) 得分: 两题全对
            string strategy = "/Training/TrainingTest/ExaminationPaper_StrategyForm.aspx?ExamKey=" + paper;
            Assert.Contains("href=\"" + strategy + "\">成绩策略</a>", list);
            // IsShow 1 turns the strategy text on; the report after submission must contain that
            // text.
            Assert.Contains("操作成功", admin.PostBack(strategy, "Save", new Dictionary<string, string> { { "IsShow", "1" }, { "Textarea1", "请复习第二章" } }));
            string resultKey; string[] q;
            string report = ExamTakingTests.TakeExam(admin, paper, out resultKey, out q, null, "Y");
            // 100 = 60 for the single-choice question + 40 for the judgement question, so both
            // answers must count as correct.
            Assert.Contains("<span id=\"score\">100</span>", report);
            Assert.Contains("请复习第二章", report);

            // A second paper is used for the duplicate and limit checks, so the first paper stays
            // unchanged.
            string other = AddQuestions(admin, name + "题二");
            // 试卷表单离开名称框时查重 (CheckExamNameIsExists 答同名试卷的编号), 保存时同样拒绝
            Assert.Contains("CheckExamNameIsExists.ashx?key=", admin.Get("/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=" + other));
            // The handler answers with the id of the paper that already holds the name; Trim drops
            // surrounding whitespace.
            Assert.Equal(paper, admin.Get("/Training/TrainingTest/CheckExamNameIsExists.ashx?key=" + Uri.EscapeDataString(name)).Trim());
            Assert.Contains("试卷名称已存在", SavePaper(admin, other, name, "60"));
            // The name is made unique here, so only the rule that the pass score (120) may not
            // exceed the total (100) can trip.
            Assert.Contains("及格分数不能大于试卷总分", SavePaper(admin, other, name + "二", "120"));

            // 随机组卷 (RandomMakeQues 页): 知识点 = 课程分类, 题库的题经试卷归到该分类; 页面的规则带上总分, 每题 100/2 分
            Assert.Contains("操作成功", admin.PostBack("/Training/Courseware/CoursewareType_Form.aspx", "Save", new Dictionary<string, string> {
                { "CoursewareType_CtName", name + "点" }, { "CoursewareType_ParentId", "" }, { "CoursewareType_SortCode", "1" } }));
            // The point id sits in a hidden span right after the category label and its question
            // count.
            string point = Regex.Match(admin.Get("/Training/TrainingTest/RandomMakeQues.aspx"), "<label>" + name + "点</label><label  class=\"typeCount\">\\d+</label><span style='display:none'>([^<]+)</span>").Groups[1].Value;
            Assert.NotEqual("", point);
            // 试卷列表: 勾选试卷, 选知识点 (gettype 的选项), "设置知识点" 按每份试卷调用 uptype
            Assert.Contains("/Training/TrainingTest/GETSETExamType.ashx?action=uptype&typeid=", admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx"));
            Assert.Contains("value=\"" + point + "\"", admin.Get("/Training/TrainingTest/GETSETExamType.ashx?action=gettype"));
            // Both papers are moved under the point, so it holds one single-choice question from
            // each paper.
            foreach (string p in new[] { paper, other }) Assert.Equal("2", admin.Get("/Training/TrainingTest/GETSETExamType.ashx?action=uptype&typeid=" + point + "&examid=" + p).Trim());
            // One rule drawing 2 questions of type 1 from the point for the whole 100. This
            // matches the two single-choice questions now filed there.
            string rules = "[{\"ExamRandom_TypeId\":\"" + point + "\",\"ExamRandom_QueCount\":2,\"ExamRandom_Proportion\":100,\"ExamRandom_Lv\":0,\"ExamRandom_QtId\":1}]";
            // 页面的出题规则 (学习设置 "随机出题规则" 开启时页面显示并生效): 空规则, 不出超纲题, 不勾标签
            string bili = "[{\"ExamRandomRule_Scale\":\"\",\"ExamRandomRule_ScaleValue\":\"\",\"ExamRandomRule_Fixation\":\"\",\"ExamRandomRule_FixRelation\":\"\",\"ExamRandomRule_FixationValue\":\"0\"}]";
            // sS is the paper total and sC the question count; both must agree with the rules.
            var random = new Dictionary<string, string> { { "array", rules }, { "sS", "100" }, { "sC", "2" }, { "biliArr", bili }, { "norepeatArr", "" }, { "isAppear", "" } };
            string r, exam;
            // Set_IsOpen 0 is the value under which the rules panel is shown (display:block).
            Assert.Contains("操作成功", admin.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=suijichutiguizeshezhi", "Save", new Dictionary<string, string> { { "Set_IsOpen", "0" } }));
            try
            {
                Assert.Contains("<div id=\"IsShow\" style=\"display:block\">", admin.Get("/Training/TrainingTest/RandomMakeQues.aspx"));
                r = admin.Post("/Training/TrainingTest/CreateRandomExam.ashx", random);
                Assert.Contains("\"success\":\"\"", r);
                Assert.Contains("\"error\":\"0\"", r);
                // CreateExam returns a hash key that the exam page takes to open this paper.
                exam = admin.Get("/Training/Exam/Examination.aspx?HashKey=" + admin.Get("/Training/Exam/CreateExam.ashx?ExamKey=" + Regex.Match(r, "\"examID\":\"([0-9a-f-]{36})\"").Groups[1].Value).Trim());
            }
            finally
            {
                // Restores 1 even when an assertion above fails, so the setting does not leak into
                // other tests sharing the site.
                admin.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=suijichutiguizeshezhi", "Save", new Dictionary<string, string> { { "Set_IsOpen", "1" } });
            }
            string randomPaper = Regex.Match(r, "\"examID\":\"([0-9a-f-]{36})\"").Groups[1].Value;
            // Random papers are listed under the fixed name 新建随机试卷.
            Assert.Contains("value=\"" + randomPaper + "\" name=\"checkbox\" /></td><td>新建随机试卷</td>", admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx"));
            // 试卷分类树 (试卷管理的左边): 试卷表单把试卷归到知识点; 点知识点, 树把 '编号' 交给列表 (eT), 只列该分类的试卷; 点根节点 (全部知识点, 'null') 又列出全部
            Assert.Contains("<option value=\"" + point + "\">", admin.Get("/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=" + paper));
            Assert.Contains("操作成功", admin.PostBack("/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=" + paper, "Save", new Dictionary<string, string> {
                { "Examination_Name", name }, { "Examination_EpTypeId", "d1c3024d-ff70-4bd2-9c92-25fc20910603" }, { "Examination_PassScore", "60" }, { "Examination_SumScore", "100" }, { "Examination_ExamType", point } }));
            string tree = admin.Get("/Training/TrainingTest/ExaminationPaper_Type.aspx");
            Assert.Contains("<div>" + name + "点<span style='display:none'>" + point + "</span></div>", tree);
            Assert.Contains("<li><div>全部知识点</div><span style='display:none'>null</span></li>", tree);
            // eT carries the point id wrapped in single quotes and URL-escaped. The random paper
            // was never filed under the point, so it must be absent.
            string typed = admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx?eT=" + Uri.EscapeDataString("'" + point + "'"));
            Assert.Contains("value=\"" + paper + "\" name=\"checkbox\"", typed);
            Assert.DoesNotContain(randomPaper, typed);
            // The root node passes the literal 'null', which lists every paper again.
            Assert.Contains(randomPaper, admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx?eT=" + Uri.EscapeDataString("'null'")));
            // 100 points over 2 questions gives 50 each.
            Assert.Equal(2, Regex.Matches(exam, "\\[单选题\\]&nbsp;（50分）").Count);
            // 两条规则的分数都除不尽 (51 分 2 题, 49 分 2 题): 各条的余分只加一次, 全卷仍是 100 分
            random["array"] = "[{\"ExamRandom_TypeId\":\"" + point + "\",\"ExamRandom_QueCount\":2,\"ExamRandom_Proportion\":51,\"ExamRandom_Lv\":0,\"ExamRandom_QtId\":1},"
                + "{\"ExamRandom_TypeId\":\"" + point + "\",\"ExamRandom_QueCount\":2,\"ExamRandom_Proportion\":49,\"ExamRandom_Lv\":0,\"ExamRandom_QtId\":4}]";
            // The rules now total 4 questions, so sC must be 4 to match.
            random["sC"] = "4";
            string split = Regex.Match(admin.Post("/Training/TrainingTest/CreateRandomExam.ashx", random), "\"examID\":\"([0-9a-f-]{36})\"").Groups[1].Value;
            string exam2 = admin.Get("/Training/Exam/Examination.aspx?HashKey=" + admin.Get("/Training/Exam/CreateExam.ashx?ExamKey=" + split).Trim());
            // 51/2 gives 25+25 with 1 left over, and 49/2 gives 24+24 with 1 left over. Adding
            // each remainder once gives 50 + 1 + 48 + 1 = 100 for the whole page.
            Assert.Equal(100, Regex.Matches(exam2, "（(\\d+)分）").Cast<Match>().Sum(m => int.Parse(m.Groups[1].Value)));
            // A count of 0 contradicts the rules' 4 questions and is rejected.
            random["sC"] = "0";
            Assert.Contains("随机组卷规则有误", admin.Post("/Training/TrainingTest/CreateRandomExam.ashx", random));

            // 删除 (试卷列表的 "删除"): 先查 (ck: 已有考试记录或试题时答其数目, 页面确认), 再连同记录和试题删除 (del, ct=1)
            Assert.Equal("1", admin.Get("/Training/Exam/DeleteExamInfo.ashx?action=ck&ct=1&pV=" + randomPaper).Trim());
            Assert.Equal("1", admin.Get("/Training/Exam/DeleteExamInfo.ashx?action=del&ct=1&pV=" + randomPaper).Trim());
            string left = admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx");
            // Deleting the random paper must not touch the hand-made paper.
            Assert.Contains("value=\"" + paper + "\" name=\"checkbox\"", left);
            Assert.DoesNotContain(randomPaper, left);
        }

        [Fact]
        public void ExamPlan_AssignsPaperToUser_ShownInMyExams()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            // Unique name so the plan and paper rows can be found in shared lists.
            string name = "计划卷" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string paper = AddQuestions(admin, name + "题");
            Assert.Contains("操作成功", SavePaper(admin, paper, name, "60"));
            // 计划表单按名称找试卷 (GetExamPrompt.ashx), 点中的试卷进 checkbox_cs / checkbox_name_序号
            Assert.Contains("data=\"" + paper + "\">" + name + "<span>统考</span>", admin.Get("/Training/ExamPlan/GetExamPrompt.ashx?key=" + Uri.EscapeDataString(name)));
            // 人员选择只有计划的读者 (我的考试、统计; 考试进度) 都认得的类别: 部门, 由 GetRegisterTo.ashx 列出; 计划给管理员的部门 总部
            string form = admin.Get("/Training/ExamPlan/ExamPlan_Form.aspx");
            // The department is the only category offered in the user picker.
            Assert.Contains("<option>所属部门</option></select>", form);
            Assert.Contains("/RMBase/SysUser/GetRegisterTo.ashx?action=", form);
            string orgs = admin.Get("/RMBase/SysUser/GetRegisterTo.ashx?action=org");
            // Picks the id of the department named 总部, which the admin belongs to.
            string head = Regex.Match(orgs, "\"Obj1\":\"([^\"]+)\",\"Obj2\":\"总部\"").Groups[1].Value;
            // A postback with no event target. Users are encoded as id|category|name, and papers
            // as index|id pairs with a matching checkbox_name_index field.
            admin.PostBack("/Training/ExamPlan/ExamPlan_Form.aspx", null, new Dictionary<string, string> {
                { "ExamPlan_Name", name + "计划" }, { "ExamPlan_State", "1" }, { "users", head + "|所属部门|总部" },
                { "checkbox_cs", "0|" + paper }, { "checkbox_name_0", name } });
            // Success shows only as a redirect to the plan list; Last holds the final response.
            Assert.EndsWith("/Training/ExamPlan/ExamPlan_List.aspx", admin.Last.RequestMessage.RequestUri.AbsolutePath);

            string plans = admin.Get("/Training/ExamPlan/ExamPlan_List.aspx");
            // The plan id is read from the row that shows both the plan name and the paper name.
            string plan = Regex.Match(plans, "value=\"([0-9a-f-]{36})\" name=\"checkbox\" /></td><td>" + name + "计划</td><td>" + name + "</td>").Groups[1].Value;
            Assert.NotEqual("", plan);
            string mine = admin.Get("/Training/ExamPlan/MyExamPlan_List.aspx");
            Assert.Contains(name + "计划</td><td>" + name + "</td>", mine);
            // My-exams rows open a paper through getExamList with the paper and plan ids.
            Assert.Contains("getExamList('" + paper + "','" + plan + "')", mine);
            // 计划的试卷页: 勾选试卷看应考人员 (NewGetExamPlanUserList status=0)
            string detail = admin.Get("/Training/ExamPlan/ExamPlan_ListDetail.aspx?epid=" + plan);
            Assert.Contains("<td>" + name + "</td><td>统考</td>", detail);
            Assert.Contains("/Training/ExamPlan/NewGetExamPlanUserList.ashx?status=", detail);
            // status=0 lists the admin as a candidate through the 总部 department.
            Assert.Contains("\"User_Account\":\"admin\"", admin.Get("/Training/ExamPlan/NewGetExamPlanUserList.ashx?status=0&key=" + plan + "&examid=" + paper));

            // 学员看到指派给他的部门 (注册时选的部门) 的计划; 两份试卷的计划也在 APP 的考试计划里
            var student = site.NewMember("planstudent", "计划学员");
            // Takes the first department listed; the student checks below rely on it being the new
            // member's department.
            var org = Regex.Match(orgs, "\"Obj1\":\"([^\"]+)\",\"Obj2\":\"([^\"]+)\"");
            // The second paper is never named, so the form sends 新建试卷 for it.
            string second = AddQuestions(admin, name + "题二");
            admin.PostBack("/Training/ExamPlan/ExamPlan_Form.aspx", null, new Dictionary<string, string> {
                { "ExamPlan_Name", name + "学员计划" }, { "ExamPlan_State", "1" }, { "users", org.Groups[1].Value + "|所属部门|" + org.Groups[2].Value },
                { "checkbox_cs", "0|" + paper + ",1|" + second }, { "checkbox_name_0", name }, { "checkbox_name_1", "新建试卷" } });
            // The plan must appear both in the training list and in the mall's exam list.
            foreach (string list in new[] { student.Get("/Training/ExamPlan/MyExamPlan_List.aspx"), student.Get("/Mall/Exam/MyExamList.aspx") })
                Assert.Contains(name + "学员计划</td>", list);
            // The APP login with password abc123 yields the UserId that the task endpoints take.
            string studentId = Regex.Match(student.Get("/APP/userlogin.ashx?action=login&user_name=planstudent&user_pwd=abc123"), "\"UserId\":\"([^\"]+)\"").Groups[1].Value;
            // Exactly one plan entry with this name; a duplicate would fail Single.
            Assert.Single(Regex.Matches(student.Get("/APP/task.ashx?action=examplan&openzu=0&pagesize=5&pagenum=1&userid=" + studentId), "\"ExamPlan_Name\":\"" + name + "学员计划\""));
            string tasks = student.Get("/APP/task.ashx?action=examtask&key=0&pagesize=5&pagenum=1&userid=" + studentId);
            Assert.DoesNotContain("\"result\"", student.Get("/APP/task.ashx?action=examtask&key=0&pagesize=5&pagenum=1&userid=48f3889c-af8d-401f-ada2-c383031af92d")); // 别人 (admin) 的
            // Both papers of the student plan appear as tasks.
            Assert.Contains("\"Examination_EpId\":\"" + paper + "\"", tasks);
            Assert.Contains("\"Examination_EpId\":\"" + second + "\"", tasks);
            // The response is ignored; the check is that the plan is still listed for the admin.
            student.Get("/Training/ExamPlan/ExamPlan_List.aspx?action=delete&planid=" + plan); // 学员删不了管理员的计划
            Assert.Contains("value=\"" + plan + "\"", admin.Get("/Training/ExamPlan/ExamPlan_List.aspx"));
        }
    }
}
