using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>J35 假币鉴别考试: 欢迎页进入考试, 交卷计分 (张数与设置不符为 0 分), 成绩列表, 答卷详情, 删除成绩</summary>
    [Collection("Site")]
    public class JiabiTests
    {
        private readonly SiteFixture site;
        public JiabiTests(SiteFixture site) { this.site = site; }

        private static Dictionary<string, string> Answer(string jbnum, string examNum)
        {
            return new Dictionary<string, string> { { "action", "saveque" }, { "jbstr", "" }, { "zbnum", "0" }, { "jbnum", jbnum }, { "examNum", examNum },
                { "array", "[{\"Cid\":\"1\",\"Info_num\":\"W1\",\"Option\":[],\"Qid\":[]},{\"Cid\":\"2\",\"Info_num\":\"B1\",\"Option\":[],\"Qid\":[]}]" } };
        }

        [Fact]
        public void Exam_IsTakenScoredAndListed()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            Assert.Contains("jbExamination.aspx", c.Get("/jiabi/jbwelcome.aspx"));
            Assert.Equal("80", c.Post("/jiabi/jbExamination.aspx", Answer("0", "KS-1")).Trim());
            Assert.Equal("0", c.Post("/jiabi/jbExamination.aspx", Answer("3", "KS-2")).Trim());

            string list = c.Get("/jiabi/jbResult.aspx");
            string rid = Regex.Match(list, "value=\"([^\"]+)\" /></td><td>[^<]*</td><td>admin'</td><td>[^<]*</td><td>80</td>").Groups[1].Value;
            Assert.NotEqual("", rid);
            Assert.Contains("\"ExamNum\":\"KS-1\"", c.Get("/jiabi/ResultExam.aspx?rid=" + rid));
            Assert.Equal("1", c.Get("/jiabi/jbResult.aspx?action=del&key=" + rid).Trim());
            Assert.DoesNotContain(rid, c.Get("/jiabi/jbResult.aspx"));

            Assert.Contains("保存成功", c.PostBack("/jiabi/Options_From.aspx?FeaKey=feat-1", "btn_Save", new Dictionary<string, string> { { "option1", "水印" } }));
            Assert.Contains("value=\"水印\"", c.Get("/jiabi/Options_From.aspx?FeaKey=feat-1"));
        }
    }
}
