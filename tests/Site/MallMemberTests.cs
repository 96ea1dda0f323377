/*
 * Checks member-facing mall pages using members made by the fixture and a logged-in admin. The
 * circle test compares each user's own profile. The backstage test reads the signed-in user's JSON
 * and shows that an anonymous visitor gets none. The last test has the admin award credits that
 * the member then sees, posts a course evaluation read back through the app API, and downloads a
 * data file the admin attached to a new course.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>商城会员 (圈子与分享, 学员后台, 学分/评价/资料中心): 以注册会员的身份使用</summary>
    [Collection("Site")]
    public class MallMemberTests
    {
        private readonly SiteFixture site;
        public MallMemberTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void Circle_ShowsTheSignedInUsersOwnProfile_AndMyShareLeadsToIt()
        {
            var m = site.NewMember("circleuser", "Circle Member");
            string circle = m.Get("/Mall/QZ/quanzi_Index.aspx");
            Assert.Contains("圈子: Circle Member", circle);
            Assert.DoesNotContain("<td>系统管理员,</td>", circle); // 不是管理员的资料 (部门可能同是总部)
            var admin = site.NewClient();
            admin.LoginAdmin();
            string own = admin.Get("/Mall/QZ/quanzi_Index.aspx");
            Assert.Contains("圈子: 系统管理员", own);
            Assert.Contains("<td>总部,</td>", own);
            Assert.Contains("<td>系统管理员,</td>", own);
            // MyShare links to the mall share page, whose script loads the course list with
            // action=mycourselist.
            Assert.Contains("/Mall/QZ/myshare.aspx", m.Get("/Member/MyShare.aspx"));
            Assert.Contains("action=mycourselist", m.Get("/Mall/QZ/myshare.aspx"));
        }

        [Fact]
        public void UserData_IsServedByTheBackstageHandler_OnlyToTheSignedInUser()
        {
            var m = site.NewMember("datauser", "Data Member");
            Assert.Contains("/Mall/Backstage/User_Data.aspx", m.Get("/Mall/Backstage/BackstageIndex.aspx"));
            Assert.Contains("/Mall/Backstage/BackstageGet.ashx?action=Guser", m.Get("/Mall/Backstage/User_Data.aspx"));
            Assert.Contains("/Mall/Backstage/BackstageGet.ashx?action=Guser", m.Get("/Mall/UserCeneter/User_Data_Moblie.aspx"));
            // Guser answers with the JSON of whoever owns the session.
            string user = m.Get("/Mall/Backstage/BackstageGet.ashx?action=Guser");
            Assert.Contains("\"User_Account\":\"datauser\"", user);
            Assert.Contains("\"User_Name\":\"Data Member\"", user);
            var visitor = site.NewClient();
            // The anonymous request gets no user fields, and Last shows that the redirects ended
            // at the site root.
            Assert.DoesNotContain("User_Account", visitor.Get("/Mall/Backstage/BackstageGet.ashx?action=Guser"));
            Assert.Equal("/", visitor.Last.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void CreditsShowInMyCreditsAndRanking_AndACourseEvaluationIsStoredAndListed()
        {
            var m = site.NewMember("credituser", "Credit Member");
            // The member's User_ID, read from Guser, is the key of the admin's credit form.
            string uid = Regex.Match(m.Get("/Mall/Backstage/BackstageGet.ashx?action=Guser"), "\"User_ID\":\"([^\"]+)\"").Groups[1].Value;
            var admin = site.NewClient();
            admin.LoginAdmin();
            Assert.Contains("操作成功", admin.PostBack("/Training/Credit/Credit_Form.aspx?key=" + uid, "Save", new Dictionary<string, string> { { "Credit", "4" }, { "CreditExplain", "Violin theory" } }));
            string mine = m.Get("/Mall/Mall_MyCredit.aspx");
            Assert.Contains("<td>4</td><td>Violin theory</td>", mine);
            // With a single award of 4, the total on the page also reads 4.
            Assert.Contains(":4</p>", mine);
            Assert.Contains("<div style='color:red'>Credit Member</div></td><td>4</td>", m.Get("/Mall/Mall_CreditList.aspx"));
            // The admin's own credit page has the heading but not the member's entry, so it lists
            // only the signed-in user's credits.
            string others = admin.Get("/Mall/Mall_MyCredit.aspx");
            Assert.Contains("<h2>我的学分</h2>", others);
            Assert.DoesNotContain("Violin theory", others);

            Assert.Contains("/Mall/Eval/EvalUation_Form.aspx?key=cw-eval", m.Get("/Mall/Courseware/MyLearn_ListDetail.aspx?key=cw-eval"));
            Assert.Contains("/Mall/Evaluation.ashx", m.Get("/Mall/Eval/EvalUation_Form.aspx?key=cw-eval"));
            // The course name is posted empty; the API then reports the user as "Name(account)".
            Assert.Equal("1", m.Post("/Mall/Evaluation.ashx", new Dictionary<string, string> { { "status", "1" }, { "Evaluation_TCID", "cw-eval" },
                { "Evaluation_TCName", "" }, { "Evaluation_Star", "4" }, { "Evaluation_Content", "Clear lessons" } }).Trim());
            string evals = admin.Get("/APPH5/API/Home.ashx?action=GetCourseInfoEvaluation&cid=cw-eval");
            Assert.Contains("\"Evaluation_Content\":\"Clear lessons\"", evals);
            Assert.Contains("\"Evaluation_UserName\":\"Credit Member(credituser)\"", evals);

            // 资料中心: 列表 (GetDataCenter.ashx) 的文件经 Download_recording.ashx 普通下载 (记下下载和次数), 答文件内容
            string cw = LearnPagesTests.NewCourse(admin, "Data Course", "/Resources/Video/intro.mp4", "");
            var up = new MultipartFormDataContent();
            up.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("data sheet")), "Filedata", "datasheet.txt");
            // The file travels in the Filedata part, and "1" is the expected reply.
            Assert.Equal("1", admin.Post("/Training/Courseware/UpLoadShares.ashx?key=" + cw, up).Trim());
            Assert.Contains("/Mall/Download_recording.ashx?action=OrdinaryDown&status=1&Shares_SaId=", m.Get("/Mall/DataCenter.aspx"));
            // The id is taken as the first 36-character lowercase GUID that follows Shares_SaId
            // after any non-word characters, so it matches whether or not the JSON quotes it.
            string sa = Regex.Match(m.Get("/Mall/GetDataCenter.ashx?PageIndex=1&PageSize=50&Prantid=&search=datasheet"), "Shares_SaId\\W+([0-9a-f-]{36})").Groups[1].Value;
            // An ordinary download returns the file body itself, here "data sheet".
            Assert.Equal("data sheet", m.Get("/Mall/Download_recording.ashx?action=OrdinaryDown&status=1&Shares_SaId=" + sa + "&Shares_FileName=datasheet"));
        }
    }
}
