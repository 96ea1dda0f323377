using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>考试 (J15-J19): 参加考试与交卷、批改、导入导出与打印、考试统计、考试竞赛</summary>
    [Collection("Site")]
    public class ExamTakingTests
    {
        private readonly SiteFixture site;
        public ExamTakingTests(SiteFixture site) { this.site = site; }

        /// <summary>快速出卷 (AddQuestions.ashx, 与题库页相同): 两道单选题各 50 分, 答案 B 和 D; 返回试卷编号</summary>
        internal static string NewPaper(SiteClient admin)
        {
            const string array = "[{\"Type\":\"单选题\",\"Score\":\"50\",\"Dis\":\"\",\"Title\":[\"1+1=?\"],\"Answer\":[\"B\"],\"Option\":[\"1\",\"2\",\"3\",\"4\"]},"
                + "{\"Type\":\"单选题\",\"Score\":\"50\",\"Dis\":\"\",\"Title\":[\"2+2=?\"],\"Answer\":[\"D\"],\"Option\":[\"1\",\"2\",\"3\",\"4\"]}]";
            string r = admin.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> { { "array", array }, { "pageType", "false" } });
            return Regex.Match(r, "\"epId\":\"([0-9a-f-]{36})\"").Groups[1].Value;
        }

        /// <summary>开始考试 (CreateExam.ashx), 在考试页答题 (ReplyQuesion.ashx): 第一题答对, 第二题答错; 交卷 (Report.aspx) 返回报告页; out 成绩编号和题目编号</summary>
        internal static string TakeExam(SiteClient user, string paper, out string resultKey, out string[] questions)
        {
            resultKey = user.Get("/Training/Exam/CreateExam.ashx?ExamKey=" + paper).Trim();
            Assert.Matches("^[0-9a-f-]{36}$", resultKey);
            string exam = user.Get("/Training/Exam/Examination.aspx?HashKey=" + resultKey);
            var keys = Regex.Matches(exam, "class=\"ques_Context\" data-key=\"([0-9a-f-]{36})\"");
            Assert.Equal(2, keys.Count);
            questions = new[] { keys[0].Groups[1].Value, keys[1].Groups[1].Value };
            string[] replies = { "B", "A" };
            for (int i = 0; i < 2; i++)
                Assert.StartsWith((i + 1) + ",", user.Post("/Training/Exam/ReplyQuesion.ashx", new Dictionary<string, string> {
                    { "resultKey", resultKey }, { "queKey", questions[i] }, { "replay", replies[i] }, { "overplus", "119:30" }, { "index", (i + 1).ToString() } }));
            return user.Get("/Training/Exam/Report.aspx?key=" + resultKey + "&overplus=119:00");
        }

        [Fact]
        public void J15_TakeExam_ReportScoresAnswersAndHistoryListsIt()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string paper = NewPaper(admin);
            string intro = admin.Get("/Training/Exam/ExamIntroduce.aspx?ExamKey=" + paper);
            Assert.Contains("<div id=\"Exam_SumCount\">2</div>", intro);
            Assert.Contains("startExam()", intro);

            string resultKey; string[] q;
            string report = TakeExam(admin, paper, out resultKey, out q);
            Assert.Contains("<span id=\"score\">50</span>", report);
            Assert.Contains("<span id=\"accuracy\">50%</span>", report);
            Assert.Contains("未通过", report);

            string result = admin.Get("/Training/Exam/ResultExam.aspx?HashKey=" + resultKey);
            Assert.Contains("你的答案：B&nbsp;&nbsp;正确答案：B", result);
            Assert.Contains("你的答案：A&nbsp;&nbsp;正确答案：D", result);

            string history = admin.PostBack("/Training/Exam/ExamHistory.aspx", "btnQuery", new Dictionary<string, string> { { "ddl_PpType", "0" } });
            Assert.Contains("value=\"" + resultKey + "\"", history);
        }

        [Fact]
        public void J16_CorrectExam_ManualScoreRecomputesResultAndListsItAsCorrected()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string resultKey; string[] q;
            TakeExam(admin, NewPaper(admin), out resultKey, out q);
            Assert.DoesNotContain(resultKey, admin.Get("/Training/Exam/CorrectExam_List.aspx?isThrough=1"));

            Assert.Equal("-1", admin.Post("/Training/Exam/CorrectExamHandle.ashx", new Dictionary<string, string> { { "HashKey", resultKey }, { "quesionKey", q[1] } }).Trim());
            Assert.Equal("1", admin.Post("/Training/Exam/CorrectExamHandle.ashx", new Dictionary<string, string> { { "HashKey", resultKey }, { "quesionKey", q[1] }, { "score", "50" } }).Trim());
            string report = admin.Get("/Training/Exam/Report.aspx?key=" + resultKey + "&action=correct");
            Assert.Contains("<span id=\"score\">100</span>", report);
            Assert.Contains("已通过", report);

            string list = admin.Get("/Training/Exam/CorrectExam_List.aspx?isThrough=1");
            Assert.Matches("value=\"" + resultKey + "\" name=\"checkbox\" /></td><td>[^<]*</td><td>[^<]*</td><td>100</td><td>通过</td>", list);
        }
    }
}
