/*
 * Drives one questionnaire through its whole life over HTTP as the admin. The editor handler
 * builds two questions and returns an epId, and that epId then keys every later page and handler.
 * The form page names the questionnaire. The answer page gives the question ids that the reply
 * handler, the statistics page and the text-detail handler need. The respondent list gives a
 * Left_id that brings back the submitted sheet. Each step uses values scraped from the previous
 * response, so the steps cannot be reordered.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>问卷: 编辑器生成问卷 (AddQuestions.ashx pageType=true), 命名, 列表, 答卷, 统计, 答卷人</summary>
    [Collection("Site")]
    public class QuestionnaireTests
    {
        private readonly SiteFixture site;
        public QuestionnaireTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void Questionnaire_IsBuiltAnsweredAndCounted()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            string built = c.Post("/Training/TrainingTest/AddQuestions.ashx", new Dictionary<string, string> {
                { "pageType", "true" },
                { "array", "[{\"Id\":\"\",\"Type\":\"单选题\",\"Score\":\"0\",\"Dis\":\"\",\"Title\":[\"最喜欢的课程\"],\"Answer\":[\"\"],\"Option\":[\"视频\",\"文档\"]}," +
                           "{\"Id\":\"\",\"Type\":\"问答题\",\"Score\":\"0\",\"Dis\":\"\",\"Title\":[\"你的建议\"],\"Answer\":[\"\"],\"Option\":[]}]" } });
            // epId is pulled from the handler's JSON with a regex; if the build failed the match
            // is empty, and the next assert catches that.
            string ep = Regex.Match(built, "\"epId\":\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", ep);
            Assert.Contains("操作成功", c.PostBack("/Training/QuesNaire/Questionnaire_Form.aspx?ExamKey=" + ep, "Save", new Dictionary<string, string> { { "Examination_Name", "课程满意度调查" } }));
            Assert.Contains("课程满意度调查", c.Get("/Training/QuesNaire/Questionnaire_List.aspx"));

            var ids = Regex.Matches(c.Get("/Training/QuesNaire/Questionnaire.aspx?HashKey=" + ep), "li class=\"qustion\" id=\"([^\"]+)\"");
            // The array above posted two questions, so there are two ids in page order: ids[0] is
            // the single-choice question and ids[1] is the free-text one.
            Assert.Equal(2, ids.Count);
            // 空白答卷: 页面不把空的文本框算作答案, 交上的是空列表, 不收
            Assert.Equal("-2", c.Post("/Training/QuesNaire/ReplyQuestionnaire.ashx", new Dictionary<string, string> { { "array", "[]" }, { "hashKey", ep }, { "UserName", "" }, { "QQ", "" }, { "Phone", "" } }));
            // Questions_OptionTwo set to 1 is what makes the statistics below show
            // getprogress(0,1) for the first option and getprogress(1,1) for the second.
            string answers = "[{\"PRINOVIO_QueNaiDetail_QuestionsId\":\"" + ids[0].Groups[1].Value + "\",\"Questions_OptionTwo\":1}," +
                             "{\"PRINOVIO_QueNaiDetail_QuestionsId\":\"" + ids[1].Groups[1].Value + "\",\"Questions_As\":\"多一些直播课\"}]";
            // No UserName field is sent this time, and the reply is still accepted with 1; the
            // phone number is what later finds this respondent in the user list.
            Assert.Equal("1", c.Post("/Training/QuesNaire/ReplyQuestionnaire.ashx", new Dictionary<string, string> {
                { "array", answers }, { "hashKey", ep }, { "Phone", "13800000001" }, { "QQ", "10001" } }));

            string stats = c.Get("/Training/QuesNaire/QuesNaireStatistics.aspx?HashKey=" + ep);
            Assert.Contains("视频<span><script type=\"text/javascript\">getprogress(0,1)", stats);
            Assert.Contains("文档<span><script type=\"text/javascript\">getprogress(1,1)", stats);
            // The text answers come from a separate handler keyed by the question id, not by the
            // questionnaire key.
            Assert.Contains("多一些直播课", c.Get("/Training/QuesNaire/LoadTxtDetail.ashx?currIndex=1&sumCount=1&qKey=" + ids[1].Groups[1].Value));
            // 答卷人列表的 "查看": 打开问卷, 脚本按 Left_id 取这份答卷 (GetUserQuestionnaire.ashx) 填进各题
            string users = c.Get("/Training/QuesNaire/Questionnaire_UserList.aspx?HashKey=" + ep);
            Assert.Contains("13800000001", users);
            // The Left_id is a 36-character GUID taken from the view link; the ampersand is
            // matched as &amp; because the page HTML-encodes it.
            string left = Regex.Match(users, "/Training/QuesNaire/Questionnaire.aspx\\?HashKey=" + ep + "&amp;Left_id=([0-9a-f-]{36})\">查看</a>").Groups[1].Value;
            Assert.NotEqual("", left);
            Assert.Contains("/Training/QuesNaire/GetUserQuestionnaire.ashx?Left_id=", c.Get("/Training/QuesNaire/Questionnaire.aspx?HashKey=" + ep + "&Left_id=" + left));
            string sheet = c.Get("/Training/QuesNaire/GetUserQuestionnaire.ashx?Left_id=" + left);
            Assert.Contains("\"PRINOVIO_QueNaiDetail_QuestionsId\":\"" + ids[0].Groups[1].Value + "\"", sheet);
            // The trailing comma pins the value to exactly 1, so a longer number that starts with
            // 1 would not match.
            Assert.Contains("\"Questions_OptionTwo\":1,", sheet);
            Assert.Contains("\"Questions_As\":\"多一些直播课\"", sheet);
        }
    }
}
