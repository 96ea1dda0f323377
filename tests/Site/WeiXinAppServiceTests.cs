using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using RM.Common.DotNetEncrypt;
using Senparc.Weixin.MP.StandIn;
using Stubs;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>微信菜单与图片, APP 接口 (登录, 考试), T3 接口 WebService</summary>
    [Collection("Site")]
    public class WeiXinAppServiceTests
    {
        /// <summary>
        /// Shared by the "Site" collection; supplies clients, BaseUrl, SiteRoot and WriteRows.
        /// </summary>
        private readonly SiteFixture site;
        public WeiXinAppServiceTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Steps depend on order: GetToken must succeed first because every later call passes its
        /// token, and the final GetMenu only reports an empty menu because DeleteMenu ran just
        /// before.
        /// </summary>
        [Fact]
        public void WeiXinMenu_CreatedReadBackAndDeleted()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            string token = c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetToken" }, { "appId", "wxlocal" }, { "appSecret", "s3cret" } }).Trim();
            Assert.Matches("^[0-9a-f]{64}$", token); // 取到的 access_token
            // The menu is sent as flat form keys naming the button index and field, so adding a
            // second button means adding "menu.button[1].…" keys.
            string created = c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> {
                { "dotype", "CreateMenu" }, { "token", token }, { "menu.button[0].name", "课程" },
                { "menu.button[0].type", "internet" }, { "menu.button[0].url", site.BaseUrl + "/Mall/Mall_Index.aspx" } });
            Assert.Equal("{\"state\":true,\"msg\":\"ok\"}", created.Trim());
            Assert.Contains("\"name\":\"课程\"", c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetMenu" }, { "token", token } }));
            Assert.Equal("{\"state\":true,\"msg\":\"ok\"}", c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "DeleteMenu" }, { "token", token } }).Trim());
            Assert.Equal("{\"msg\":\"菜单为空\"}", c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetMenu" }, { "token", token } }).Trim());
        }

        [Fact]
        public void CustomerMessagesPage_SavesTheAccount_SyncsTheUsers_AndCountsASpeedyAnswerSent()
        {
            // 关注用户和他发来的消息来自微信 (程序里没有接收消息的代码): 由测试写进微信服务器替身和消息表
            StandInFile.Use<WeixinState, int>(new object(), Path.Combine(site.SiteRoot, "App_Data", "WeixinServer.json"), s =>
            {
                // The JSON file persists in App_Data between runs, so the Exists check keeps the
                // follower from being added twice; the int result is only there because Use needs
                // one.
                if (!s.followers.Exists(f => f.openid == "o-fan1")) s.followers.Add(new WeixinFollower { openid = "o-fan1", nickname = "Fan One" });
                return 0;
            });
            // IsAnswer 0 with IsCanAnswer 1 makes this message one the speedy answer can reply to,
            // which is what the final success count of 1 relies on.
            site.WriteRows("INSERT INTO PRINOVIO_WeiXinInfo (WeiXinInfo_Id, WeiXinInfo_Date, WeiXinInfo_UserId, WeiXinInfo_IsAnswer, WeiXinInfo_IsCanAnswer, WeiXinInfo_Context, WeiXinInfo_Type, DeleteMark) VALUES ('wx-m1', getdate(), 'o-fan1', 0, 1, 'When is the next class?', 0, 1)");
            var c = site.NewClient();
            c.LoginAdmin();
            // 客服消息页: 保存公众号 (SetMenu.ashx GetToken 把 AppId/AppSecret 存进设置文件), 同步用户信息 (CreateWeiXinUserInfo.ashx)
            string page = c.Get("/WeiXin/Custom_List.aspx");
            Assert.Contains("/WeiXin/SetMenu.ashx", page);
            // Before the sync only the openid is shown; the nickname appears after
            // CreateWeiXinUserInfo runs.
            Assert.Contains("<td>o-fan1</td>", page);
            // Empty credentials must fail with this exact text before the valid pair is saved by
            // the next call.
            Assert.Equal("-1执行过程中发生错误", c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetToken" }, { "appId", "" }, { "appSecret", "" } }).Trim());
            Assert.Matches("^[0-9a-f]{64}$", c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetToken" }, { "appId", "wxfans" }, { "appSecret", "fans" } }).Trim());
            Assert.Equal("1", c.Post("/WeiXin/CreateWeiXinUserInfo.ashx", new Dictionary<string, string>()).Trim());
            Assert.Contains("<td>Fan One</td>", c.Get("/WeiXin/Custom_List.aspx"));
            // 一键回复: 发出的一条记作成功
            Assert.Equal("{\"success\":1,\"failed\":0}", c.Post("/WeiXin/SpeedyAnswerInfomation.ashx", new Dictionary<string, string> { { "aC", "Next class is Monday" } }).Trim());
        }

        [Fact]
        public void WeiXinPageImage_IsStoredAndServed_NonImageRefused()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // The upload and download are compared byte for byte, so any image bytes work as long
            // as the extension stays .png.
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(png), "imgFile", "dot.png");
            // The handler reads the file from the "imgFile" multipart field and answers JSON with
            // error 0 and the public url.
            string r = c.Post("/WeiXin/UploadImage.ashx", content);
            Assert.Contains("\"error\":0", r);
            string url = Regex.Match(r, "\"url\":\"([^\"]+)\"").Groups[1].Value;
            Assert.StartsWith(site.BaseUrl + "/WeiXin/WeiXinFile/WeiXinPageImg/", url);
            // Fetching the returned url proves the file was stored under WeiXinPageImg and is
            // served unchanged.
            Assert.Equal(png, c.Http.GetByteArrayAsync(url).Result);
            content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("text")), "imgFile", "note.txt");
            // Same field with a .txt name must be refused with error 1.
            Assert.Contains("\"error\":1", c.Post("/WeiXin/UploadImage.ashx", content));
        }

        [Fact]
        public void AppExam_TakenThroughTheAppApi_IsScoredIntoExamHistory()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            // The "N" format gives 32 hex digits with no hyphens; 8 of them make the paper name
            // unique per run, which the ExamHistory row match depends on.
            string name = "APP卷" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string paper = QuestionPaperPlanTests.AddQuestions(admin, name);
            Assert.Contains("操作成功", QuestionPaperPlanTests.SavePaper(admin, paper, name, "60"));

            var app = site.NewClient();
            // The APP login needs no prior session; the UserId from its JSON identifies the taker
            // in later calls.
            string user = Regex.Match(app.Get("/APP/userlogin.ashx?action=login&user_name=admin&user_pwd=123456"), "\"UserId\":\"([^\"]+)\"").Groups[1].Value;
            Assert.Contains("\"Examination_Name\":\"" + name + "\"", app.Get("/WebService/APP/Exam.ashx?action=examinfo&examkey=" + paper));
            // createexam answers "something||key"; the part after "||" is the result key that
            // queinfo, reportque and report use.
            string result = app.Get("/WebService/APP/Exam.ashx?action=createexam&examkey=" + paper + "&userid=" + user + "&epkey=").Split(new[] { "||" }, StringSplitOptions.None)[1].Trim();
            // 两题都答 B: 单选题对 (60 分), 判断题错
            foreach (Match q in Regex.Matches(app.Get("/WebService/APP/Exam.ashx?action=queinfo&examkey=" + result), "\"ExamDetail_QuestionsId\":\"([^\"]+)\""))
                app.Get("/WebService/APP/Exam.ashx?action=reportque&replay=B&overplus=100&resultKey=" + result + "&queKey=" + q.Groups[1].Value);
            // Only the single-choice answer scores, so the sum is 60.
            Assert.Contains("\"Result_SumScore\":60", app.Get("/WebService/APP/Exam.ashx?action=report&exam=1&examkey=" + result + "&userid=" + user + "&epkey="));
            Assert.Contains("<td>" + name + "</td><td>统考</td><td>60</td><td>50</td><td>通过</td>", admin.Get("/Training/Exam/ExamHistory.aspx"));
            // 别人 (没登录的) 存不了这份答卷, 也不能给别的用户选课
            Assert.Contains("\"retString\":\"-1\"", site.NewClient().Get("/WebService/APP/Exam.ashx?action=saveexam&resultkey=" + result + "&examcontext=x"));
            // The app client passes a different userid, and the response must carry no state
            // field.
            Assert.DoesNotContain("\"state\"", app.Get("/APP/course.ashx?action=selcourse&userid=t3-u&shopid=" + paper + "&shopname=x"));
            // H5 页由 AppH5Location 按本机 SERVER_PORT 回取本站的页面 (UTF-8, 响应头不写字符集)
            string h5 = app.Get("/APPH5/AppH5Location.ashx?tabname=MyExamPlan");
            Assert.Contains("/APPH5/API/Home.ashx?action=GetMyExamPlanList", h5);
            Assert.Contains("<h3>我的考试计划</h3>", h5);
        }

        /// <summary>
        /// Wraps the call in a SOAP 1.1 envelope under the tempuri.org namespace and sends a quoted
        /// SOAPAction header naming the same method, as ASMX services expect. The response is
        /// stored in c.Last before its body is returned. The call blocks on .Result.
        /// </summary>
        private string Soap(SiteClient c, string method, string body)
        {
            var content = new StringContent("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                + method + " xmlns=\"http://tempuri.org/\">" + body + "</" + method + "></soap:Body></soap:Envelope>", Encoding.UTF8, "text/xml");
            content.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            c.Last = c.Http.PostAsync("/WebService/T3_Interface.asmx", content).Result;
            return c.Last.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The strText stamp is the current time as "yyyy-MM-dd HH:mm:ss", DES-encrypted with key
        /// "user"; a stamp five minutes old is rejected and a current one accepted.
        /// </summary>
        [Fact]
        public void T3Interface_AddsMemberFinance_OnlyWithAFreshStamp()
        {
            var c = site.NewClient();
            // The member string leaves strText open; each call appends a stamp and closes the tag.
            string member = "<Member_ID>t3-m1</Member_ID><Member_CODE>T3001</Member_CODE><Member_Name>张三</Member_Name><FIN_BillCount>2</FIN_BillCount>"
                + "<FIN_ConsumedMoney>30.5</FIN_ConsumedMoney><FIN_AvailableMoney>69.5</FIN_AvailableMoney><status>0</status><strText>";
            string stale = DESEncrypt.Encrypt(DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss"), "user");
            Assert.Contains("<AddMember_MainResult>false</AddMember_MainResult>", Soap(c, "AddMember_Main", member + stale + "</strText>"));
            string fresh = DESEncrypt.Encrypt(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "user");
            Assert.Contains("<AddMember_MainResult>true</AddMember_MainResult>", Soap(c, "AddMember_Main", member + fresh + "</strText>"));
            string info = Soap(c, "GetMemberInfo", "<Member_ID>t3-m1</Member_ID>");
            Assert.Contains("<Member_Name>张三</Member_Name>", info);
            Assert.Contains("<FIN_AvailableMoney>69.50</FIN_AvailableMoney>", info); // decimal(18,2), as SQL Server gives it
        }

        [Fact]
        public void Iboxpay_ExchangesAnAuthorizationCodeForAToken()
        {
            // 授权那一步在程序之外 (授权码从外面来): iboxpay.ashx 拿授权码向 iboxpay 换 access_token, 答令牌
            string code = "code" + Guid.NewGuid().ToString("N");
            // The code is random on each run, so the handler is exercised with a code it has never
            // seen and must still answer a 32-hex token.
            Assert.Matches("^[0-9a-f]{32}$", site.NewClient().Get("/WebService/iboxpay.ashx?code=" + code).Trim());
        }

        [Fact]
        public void T3Interface_PushedUserOrgCourseAndPlan_ReachTheUserThroughTheDepartment()
        {
            var c = site.NewClient();
            // Returns the text between <methodResult> and the next '<', or an empty string when no
            // such element is present, so a SOAP fault compares as "".
            Func<string, string, string> call = (m, body) => Regex.Match(Soap(c, m, body), "<" + m + "Result>([^<]*)<").Groups[1].Value;
            // Calls run in dependency order: org, user, user-org link, courseware type, course,
            // plan, plan target, plan course. Record calls answer "true", link calls answer "1".
            Assert.Equal("true", call("InsertOrg", "<orgid>t3-org</orgid><Organization_Code>T3O</Organization_Code><Organization_Name>T3部门</Organization_Name><Organization_Remark /><SortCode>1</SortCode><ParentId>0</ParentId><status>0</status>"));
            Assert.Equal("true", call("InsertUserInfo", "<UserId>t3-u</UserId><UserName>T3学员</UserName><User_Account>t3stu</User_Account><User_Code>S1</User_Code><Email /><User_Remark /><status>0</status><UserPwd>pw3</UserPwd><oldid />"));
            Assert.Equal("1", call("InsertUserRightOrg", "<userid>t3-u</userid><orgid>t3-org</orgid><CreatUserName>T3</CreatUserName>"));
            Assert.Equal("true", call("AddPRINOVIO_CoursewareType", "<CoursewareType_CtId>t3-ct</CoursewareType_CtId><CoursewareType_CtName>T3分类</CoursewareType_CtName><CoursewareType_ParentId>0</CoursewareType_ParentId><status>0</status>"));
            Assert.Equal("true", call("AddCourseware", "<Courseware_CsID>t3-cs</Courseware_CsID><Courseware_CsName>T3课程</Courseware_CsName><Courseware_CtId>t3-ct</Courseware_CtId><CoursewareType_CtName>T3分类</CoursewareType_CtName>"
                + "<Courseware_SumDate>45</Courseware_SumDate><Courseware_CsTeacherId>t3-t</Courseware_CsTeacherId><Courseware_CsTeacher>老师</Courseware_CsTeacher><status>0</status>"));
            Assert.Equal("true", call("AddTrainingPlan", "<planid>t3-p</planid><PlanName>T3计划</PlanName><SortIndex>1</SortIndex><PlanDescribe /><CreateUserName>T3</CreateUserName>"
                + "<PlanStarData>2024-01-01T00:00:00</PlanStarData><PlanEndData>2099-12-31T00:00:00</PlanEndData><status>0</status>"));
            // The plan is assigned to the department, not the user: userid carries the org id and
            // PUserClass marks it as a department.
            Assert.Equal("1", call("AddTrainingPlanUser", "<PUserID>t3-pu</PUserID><planid>t3-p</planid><userid>t3-org</userid><username>T3部门</username><PUserClass>所属部门</PUserClass>"));
            Assert.Equal("1", call("AddPRINOVIO_TrainingPlanCS", "<PCSID>t3-pcs</PCSID><Courseware_CsID>t3-cs</Courseware_CsID><Courseware_CsName>T3课程</Courseware_CsName><PCScredit>3</PCScredit><PlanID>t3-p</PlanID><PCSperiod>45</PCSperiod>"));

            var app = site.NewClient();
            // The user pushed through T3 can log in through the APP with the pushed account and
            // password.
            Assert.Contains("\"UserId\":\"t3-u\"", app.Get("/APP/userlogin.ashx?action=login&user_name=t3stu&user_pwd=pw3"));
            Assert.Contains("\"PlanName\":\"T3计划\"", app.Get("/APP/task.ashx?action=learnplan&openzu=0&pagesize=5&pagenum=1&userid=t3-u"));
            // Tasks are looked up by plan id t3-p, reaching the course through
            // AddPRINOVIO_TrainingPlanCS.
            Assert.Contains("\"Courseware_CsName\":\"T3课程\"", app.Get("/APP/task.ashx?action=learntask&openzu=0&key=t3-p&pagesize=5&pagenum=1&userid=t3-u"));
            Assert.Equal("1", call("DeleteUserRightOrg", "<userid>t3-u</userid><Organization_ID>t3-org</Organization_ID>"));
            // After the user leaves the department the plan list is empty, showing the plan
            // reached the user only through the org link.
            Assert.Contains("\"result\":\"\"", app.Get("/APP/task.ashx?action=learnplan&openzu=0&pagesize=5&pagenum=1&userid=t3-u"));
        }
    }
}
