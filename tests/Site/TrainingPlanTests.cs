/*
 * Exercises training plans and raise plans as the admin through Web Forms postbacks. The plan form
 * is first posted without participants and must refuse. The admin's user id is then found with
 * User_serlect.ashx and reused for the participant field, the list row's key, the report, the
 * participant handler and the student archive. The raise-plan part posts with MultipartPostBack,
 * naming FileUpload1. It then checks that leaving out checkbox_cs removes the course the next time
 * the edit page opens.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>培训计划: 表单保存 (参训人员, 课程), 列表, 报告, 参训学员; 没有参训人员不保存</summary>
    [Collection("Site")]
    public class TrainingPlanTests
    {
        private readonly SiteFixture site;
        public TrainingPlanTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void TrainingPlan_IsSavedListedAndReported()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            var fields = new Dictionary<string, string> {
                { "PlanName", "新员工入职培训" }, { "PlanStarData", "2024-01-01" }, { "PlanEndData", "2024-12-31" }, { "SortIndex", "1" },
                { "hege", "buxian" }, { "PlanDescribe", "入职必修" },
                { "checkbox_cs", "1|cs-safety" }, { "checkbox_name_1", "安全教育" }, { "checkbox_score_1", "2" },
                { "checkbox_select_1", "1" }, { "checkbox_date_1", "30" }, { "checkbox_Lear_1", "0" } };
            Assert.Contains("用户数量超出限制", c.PostBack("/Training/plan/Plan_Form.aspx", null, fields));
            // 参训人员: 人员选择按账号找到的用户 (User_serlect.ashx), 编号和姓名进 users
            string found = c.Post("/Training/UserStudents/User_serlect.ashx", new Dictionary<string, string> { { "json", "{\"userlist\":[\"User_Account|admin\"]}" } });
            // The handler's JSON sits inside a string, so the quotes around User_ID are
            // backslash-escaped and the pattern matches them literally. users becomes the id, 用户
            // and 系统管理员, joined by pipes.
            fields["users"] = Regex.Match(found, @"\\""User_ID\\"":\\""([0-9a-f-]{36})\\""").Groups[1].Value + "|用户|系统管理员";
            Assert.Contains("操作成功", c.PostBack("/Training/plan/Plan_Form.aspx", null, fields));
            // 只选参训人员, 不选课程: 照样保存
            Assert.Contains("操作成功", c.PostBack("/Training/plan/Plan_Form.aspx", null, new Dictionary<string, string> {
                { "PlanName", "无课程计划" }, { "PlanStarData", "2024-01-01" }, { "PlanEndData", "2024-12-31" }, { "SortIndex", "1" }, { "hege", "buxian" }, { "users", fields["users"] } }));

            string list = c.Get("/Training/plan/Plan_List.aspx");
            Assert.Contains("新员工入职培训", list);
            // Tempered pattern: it matches a single table row containing the plan name without
            // crossing a closing tr, so the key comes from this plan's row and not from the second
            // plan's.
            string row = Regex.Match(list, "<tr[^>]*>((?!</tr>).)*新员工入职培训((?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            string key = Regex.Match(row, "Plan_Reports.aspx\\?key=([^\"]+)\"").Groups[1].Value;
            string report = c.Get("/Training/plan/Plan_Reports.aspx?key=" + key);
            Assert.Contains("<td>用户</td><td>系统管理员</td>", report);
            Assert.Contains("安全教育</a></td><td>2</td>", report);
            Assert.Contains("/Training/plan/GetPlan_UserList.ashx?key=", list);
            Assert.Contains("\"User_Account\":\"admin\"", c.Get("/Training/plan/GetPlan_UserList.ashx?key=" + key));
            // 学员档案 (查询表单的开始, 结束): 结束不填时查到现在; 期间没有学习记录时汇总照样列出考试次数
            string archive = "/Training/UserArchives.aspx?id=" + fields["users"].Split('|')[0];
            Assert.Contains("<h2 id=\"username\">系统管理员</h2>", c.Get(archive + "&start=&end="));
            // A January 2000 window has no study records, and the summary still prints an exam
            // count of 0.
            Assert.Contains("共参加考试 <b>0</b> 次", c.Get(archive + "&start=2000-01-01&end=2000-01-31"));

            // 培养计划: 取消勾选全部课程再保存, 再打开时课程已去掉
            var raise = new Dictionary<string, string> { { "RaisePlanName", "仓管培养" }, { "RaiseUserNum", "5" }, { "RaisePlanType", "1" }, { "celue", "noplay" },
                { "checkbox_cs", "1|cs-safety" }, { "checkbox_name_1", "安全教育" }, { "checkbox_score_1", "2" }, { "checkbox_select_1", "1" }, { "checkbox_date_1", "30" }, { "checkbox_Lear_1", "0" } };
            MultipartPostBack.Send(c, "/Training/plan/RaisePlan_Form.aspx", null, raise, "FileUpload1");
            // Without Singleline, the lazy .*? stays on one line and takes the first edit link
            // after the plan's name cell.
            string edit = "/Training/plan/RaisePlan_Form.aspx?key=" + Regex.Match(c.Get("/Training/plan/RaisePlan_List.aspx"), "仓管培养</td>.*?RaisePlan_Form.aspx\\?key=([^\"]+)\"").Groups[1].Value;
            Assert.Contains("addNew('cs-safety','安全教育'", c.Get(edit));
            raise.Remove("checkbox_cs"); // 取消勾选: 该行其余字段照样提交
            MultipartPostBack.Send(c, edit, null, raise, "FileUpload1");
            // After the resave the edit page no longer emits the course in its addNew script call.
            Assert.DoesNotContain("addNew('cs-safety'", c.Get(edit));
        }
    }
}
