/*
 * Tests the counterfeit-note exam. The admin saves options for two features, and the test writes
 * the features, the notes and their correct answers straight into the database. It then takes the
 * exam three times and checks the scores, the result list, one answer sheet and the deletion of a
 * result. Answer builds a submission with no options chosen, and the first submission replaces its
 * array with the correct picks. FeatureAndNote needs the saved options' ids as arguments, so it
 * runs after the option forms are saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>假币鉴别考试: 特征选项, 欢迎页进入考试 (列出特征选项), 交卷计分 (伪造币特征, 变造币的准备状态; 张数与设置不符为 0 分), 成绩列表, 答卷详情, 删除成绩</summary>
    [Collection("Site")]
    public class JiabiTests
    {
        private readonly SiteFixture site;
        public JiabiTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Builds the saveque body: jbnum and examNum vary per call, and the array lists note W1
        /// under class 1 and note B1 under class 2 with no options picked.
        /// </summary>
        private static Dictionary<string, string> Answer(string jbnum, string examNum)
        {
            return new Dictionary<string, string> { { "action", "saveque" }, { "jbstr", "" }, { "zbnum", "0" }, { "jbnum", jbnum }, { "examNum", examNum },
                { "array", "[{\"Cid\":\"1\",\"Info_num\":\"W1\",\"Option\":[],\"Qid\":[]},{\"Cid\":\"2\",\"Info_num\":\"B1\",\"Option\":[],\"Qid\":[]}]" } };
        }

        /// <summary>伪造币 (类别 1) 与准备状态 (类别 3) 的特征, 冠字号 W1 的伪造币、B1 的变造币及其特征的正确选项: 程序没有录入它们的页面, 由测试写入</summary>
        private void FeatureAndNote(string optionId, string stateOptionId)
        {
            // Rows with the fixed ids are deleted first so reruns do not collide. W1 is stored
            // under currency 1 and B1 under currency 2; W1's correct answer is the given option id
            // with text 水印, and B1's is the state option id with text 拼接.
            site.WriteRows("DELETE FROM jb_Features WHERE feat_id IN ('feat-1','feat-3'); DELETE FROM jb_info WHERE info_id IN ('info-w1','info-b1'); DELETE FROM jb_Questions WHERE Questions_Id IN ('q-w1','q-b1');"
                    + "INSERT INTO jb_Features (feat_id, feat_Name, DeleteMark, FeatSort, Currency_id) VALUES ('feat-1', N'水印特征', 1, 1, '1');"
                    + "INSERT INTO jb_Features (feat_id, feat_Name, DeleteMark, FeatSort, Currency_id) VALUES ('feat-3', N'票面状态', 1, 1, '3');"
                    + "INSERT INTO jb_info (info_id, info_Num, currency_id, DeleteMark) VALUES ('info-w1', 'W1', '1', 1);"
                    + "INSERT INTO jb_info (info_id, info_Num, currency_id, DeleteMark) VALUES ('info-b1', 'B1', '2', 1);"
                    + "INSERT INTO jb_Questions (Questions_Id, info_id, option_ID, Questions_answer, DeleteMark) VALUES ('q-w1', 'info-w1', '" + optionId + "', N'水印', 1);"
                    + "INSERT INTO jb_Questions (Questions_Id, info_id, option_ID, Questions_answer, DeleteMark) VALUES ('q-b1', 'info-b1', '" + stateOptionId + "', N'拼接', 1)");
        }

        /// <summary>
        /// Returns the value of the first input with id option_id on a feature's option form.
        /// </summary>
        private static string OptionId(string form) { return Regex.Match(form, "id=\"option_id\"[^>]*value=\"([^\"]+)\"").Groups[1].Value; }

        [Fact]
        public void Exam_IsTakenScoredAndListed()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // Two options are saved for each feature: 水印 and 安全线 for feat-1, and 拼接 and 完整 for
            // feat-3.
            Assert.Contains("保存成功", c.PostBack("/jiabi/Options_From.aspx?FeaKey=feat-1", "btn_Save", new Dictionary<string, string> { { "option1", "水印" }, { "option2", "安全线" } }));
            string form = c.Get("/jiabi/Options_From.aspx?FeaKey=feat-1");
            Assert.Contains("value=\"水印\"", form);
            Assert.Contains("保存成功", c.PostBack("/jiabi/Options_From.aspx?FeaKey=feat-3", "btn_Save", new Dictionary<string, string> { { "option1", "拼接" }, { "option2", "完整" } }));
            FeatureAndNote(OptionId(form), OptionId(c.Get("/jiabi/Options_From.aspx?FeaKey=feat-3")));

            // 考试页列出特征的选项; 选对伪造币 W1 的特征 (2 分) 与变造币 B1 的准备状态 (3 分) 加分: 准备状态与变造币编号一起交
            Assert.Contains("jbExamination.aspx", c.Get("/jiabi/jbwelcome.aspx"));
            string exam = c.Get("/jiabi/jbExamination.aspx");
            Assert.Contains(">安全线</label>", exam);
            // The exam page tags each option input with a data-qid; the data-qid values for 水印 and
            // 拼接 are sent back with the chosen options.
            string qid = Regex.Match(exam, "name=\"wzOption\" value=\"水印\" data-qid=\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", qid);
            string zt = Regex.Match(exam, "name=\"ztOption\" value=\"拼接\" data-qid=\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", zt);
            var answer = Answer("0", "KS-0");
            // The correct pick for W1's feature, plus the preparation state 拼接 under class 3 sent
            // with B1's note number.
            answer["array"] = "[{\"Cid\":\"1\",\"Info_num\":\"W1\",\"Option\":[\"水印\"],\"Qid\":[\"" + qid + "\"]},{\"Cid\":\"2\",\"Info_num\":\"B1\",\"Option\":[],\"Qid\":[]},{\"Cid\":\"3\",\"Info_num\":\"B1\",\"Option\":[\"拼接\"],\"Qid\":[\"" + zt + "\"]}]";
            // 80 with nothing chosen (next line) plus 2 for the feature and 3 for the state gives
            // 85.
            Assert.Equal("85", c.Post("/jiabi/jbExamination.aspx", answer).Trim());
            Assert.Equal("80", c.Post("/jiabi/jbExamination.aspx", Answer("0", "KS-1")).Trim());
            // jbnum 3 does not match the configured count, so the score is 0.
            Assert.Equal("0", c.Post("/jiabi/jbExamination.aspx", Answer("3", "KS-2")).Trim());

            string list = c.Get("/jiabi/jbResult.aspx");
            // The id of the 80-point result (KS-1) is its row's checkbox value; the list shows the
            // user name as admin'.
            string rid = Regex.Match(list, "value=\"([^\"]+)\" /></td><td>[^<]*</td><td>admin'</td><td>[^<]*</td><td>80</td>").Groups[1].Value;
            Assert.NotEqual("", rid);
            Assert.Contains("\"ExamNum\":\"KS-1\"", c.Get("/jiabi/ResultExam.aspx?rid=" + rid));
            // Deleting by that id answers 1; afterwards the 85 result remains and the deleted id
            // is gone from the list.
            Assert.Equal("1", c.Get("/jiabi/jbResult.aspx?action=del&key=" + rid).Trim());
            list = c.Get("/jiabi/jbResult.aspx");
            Assert.Matches("<td>admin'</td><td>[^<]*</td><td>85</td>", list);
            Assert.DoesNotContain(rid, list);
        }
    }
}
