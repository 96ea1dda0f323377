/*
 * Covers the admin frame and menus, registration, student import, the configurable member form,
 * the member centre and the error page, all through HTTP against the shared site. Students are
 * created from the Excel template by ImportStudent, which downloads the template, fills one row by
 * matching header texts and posts it as multipart. Names carry a random Tag so runs and tests do
 * not collide. The front-menu test changes shared settings (hiding F102, navbar colours) and
 * restores them before it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>主框架和菜单, 注册, 学员, 可配置的表单和列表, 会员中心, 错误页: 都通过站点的页面和 handler</summary>
    [Collection("Site")]
    public class PlatformTests
    {
        private readonly SiteFixture site;
        public PlatformTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// The first 8 of the 32 hex digits of a new GUID, enough to keep accounts, departments and
        /// message texts apart.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        [Fact]
        public void MainFrame_ShowsTheUsersMenus_FrontMenuCanBeHidden()
        {
            var c = site.NewClient();
            c.Get("/Frame/MainDefault.aspx");
            // An anonymous request is redirected, and Last is the final response, so its path is
            // the login page.
            Assert.EndsWith("/Frame/Login.aspx", c.Last.RequestMessage.RequestUri.AbsolutePath);
            c.LoginAdmin();
            // 菜单通到各项工作的页面 (各工作的测试从这些页面开始): 后台框架的菜单, 手机主页和个人页, 列表页工具栏的按钮 (Base_SysMenu)
            string frame = c.Get("/Frame/MainDefault.aspx");
            Assert.Contains("id=\"menu_M01\"", frame);
            foreach (string link in new[] { "Courseware/CS_List 课件管理", "Courseware/PRINOVIO_Recorded 课件录像", "Courseware/Courseware_ClassTypeTwo_List 二级课件分类",
                "LearnToSet/Courseware_ToExamineList 课件审核", "LearnToSet/InteractsSet_List 互动审核", "LearnToSet/EvaluationSet_List 评价审核", "Learn/Schedule_List 学习记录",
                "Learn/Interacts_List 互动交流", "Chapter/Chapter_Manager 章节管理", "TrainingTest/Question_Manager 试题管理", "ExamPlan/UserController/ExamSchedule_List 考试进度",
                "Exam/ImportCardReader 读卡导入", "Exam/ExamBusyworkCorrect 作业批改", "DataStatistics/CustomExam_DataStatistics 自定义考试统计",
                "DataStatistics/GetPlanUserStatistics 培训计划学员统计", "DataStatistics/StuLiveReview 直播评价统计", "DataStatistics/StuLongTermUnknown 长期未登录",
                "Exam/ExampaperType_Statistics 知识分类统计", "ExamCompet/CompetResult 竞赛成绩", "ExamCompet/User_List 竞赛报名人员", "GrowthPlan_Manager 成长计划",
                "Certificate/CertificateManager 证书", "Credit/Credit_Manager 学分", "Review/StuReview 作品审核", "Review/PYStuReview 作品评审", "Review/PRINOVIO_Review_UE_List 评审成绩",
                "TeachingMent/Teaching_management 教学管理 _blank", "TeacherOperate/Teacher_Index 教师首页 _blank", "Tool/ImportNowData 导入成绩", "Tool/ClassCompute 班级统计",
                "Tool/StudentResultQuery 学员成绩", "LiveTelecast/LiveTelecastFrom 直播信息", "/LiveTelecast/LiveTelecast_Form 新建直播", "/jiabi/jbwelcome 假币考试", "/jiabi/jblist 假币信息",
                "/jiabi/jbResult 考试成绩", "/Mall/AppendShop/AppendShopManager 店铺", "/Warehouse/ProductsType_Form 产品种类", "/Mall/Admin/Link_Form 友情链接", "/Mall/Admin/GLSList 其他信息",
                "/Mall/Admin/Mall_Courseware 商城课件", "/Mall/QA/QA_CheckInfo 回复审核" })
            {
                // Each entry is "path label [target]"; a path without a leading slash lives under
                // /Training/ and the target defaults to main. E.g.
                // "TeachingMent/Teaching_management 教学管理 _blank" expects
                // href="/Training/TeachingMent/Teaching_management.aspx" target="_blank". Labels
                // therefore cannot contain spaces.
                string[] m = link.Split(' ');
                Assert.Contains("<a href=\"" + (m[0].StartsWith("/") ? "" : "/Training/") + m[0] + ".aspx\" target=\"" + (m.Length > 2 ? m[2] : "main") + "\">" + m[1] + "</a>", frame);
            }
            string mobile = c.Get("/Frame/MainMobile.aspx");
            Assert.Contains("/Mall/MallLogin.ashx?action=Menu", mobile);
            // The mobile frame builds its menu from this handler, whose JSON must contain the root
            // menu M01.
            Assert.Contains("{\"Menu_Id\":\"M01\",\"ParentId\":\"0\",\"Menu_Name\":\"培训管理\"", c.Get("/Mall/MallLogin.ashx?action=Menu"));
            Assert.Contains("<a href=\"/Member/stuInfo_mobile.aspx\"", mobile);
            string me = c.Get("/Member/stuInfo_mobile.aspx");
            foreach (string link in new[] { "/Training/ExamPlan/MyExamPlan_ListMoblie.aspx\">我的考试", "/Mall/Affichet/AffichetList_Mobile.aspx\">通知公告" })
                Assert.Contains("<a href=\"" + link + "</a>", me);
            // Each array is a list page followed by the onclick texts of its toolbar buttons; the
            // same /Training/ prefix rule applies.
            foreach (string[] bar in new[] { new[] { "Courseware/CS_List", "script()\">脚本", "shares()\">附件", "exam()\">考试" }, new[] { "TrainingTest/Question_List", "move()\">移动" },
                new[] { "LearnToSet/LearnToSet_List", "edit()\">编辑" }, new[] { "Campaign/CampaignList", "people()\">人员" }, new[] { "UserStudents/UserStudent_List", "shenhe()\">审核", "right()\">课程权限" },
                new[] { "ExamCompet/CompetResult", "pingyu()\">评语" }, new[] { "/Mall/QA/QA_Check", "detail()\">回复" } })
            {
                string page = c.Get((bar[0].StartsWith("/") ? "" : "/Training/") + bar[0] + ".aspx");
                // Starts at 1 because bar[0] is the page itself.
                for (int i = 1; i < bar.Length; i++) Assert.Contains("onclick=\"" + bar[i] + "</a>", page);
            }

            Assert.Contains("EditShow(this,\"F102\",0)", c.Get("/RMBase/SysFrontMenu/FrontMenu_List.aspx"));
            const string head = "/RMBase/SysFrontMenu/FrontMenu_List1.ashx?action=StuHead";
            string nav = c.Get(head);
            Assert.Contains("\"F102\"", nav);
            foreach (string page in new[] { "/Training/Chapter/Index.aspx", "/Training/ExamCompet/MyExamCompet_Manager.aspx", "/Training/ExamCompet/UserCompet_List.aspx", "/Training/Review/StuReview_Up.aspx",
                "/Finance/Finance_RechargeCard.aspx", "/Mall/Query.aspx", "/Training/Face/Face.aspx", "/Training/Quick.aspx", "/Mall/MyDataCenter.aspx" })
                Assert.Contains("\"NavigateUrl\":\"" + page + "\"", nav);
            Assert.Equal("1", c.Get("/RMBase/SysFrontMenu/FrontMenu_List1.ashx?action=IsShow&menu_id=F102&flag=0").Trim());
            string hidden = c.Get(head);
            Assert.Contains("\"F101\"", hidden);
            Assert.DoesNotContain("\"F102\"", hidden);
            Assert.Contains("EditShow(this,\"F102\",1)", c.Get("/RMBase/SysFrontMenu/FrontMenu_List.aspx"));
            Assert.Equal("1", c.Get("/RMBase/SysFrontMenu/FrontMenu_List1.ashx?action=IsShow&menu_id=F102&flag=1").Trim());
            Assert.Contains("\"F102\"", c.Get(head));

            // 前台页面的导航条由 StuHead 生成, 颜色取自 color.css; 管理员改栏目颜色 (页面回发文本框的值), 再恢复默认
            string front = site.NewClient().Get("/Mall/Mall_Index.aspx");
            Assert.Contains(head, front);
            Assert.Contains("<link href=\"/Themes/Styles/color.css\" rel=\"stylesheet\" />", front);
            Assert.Contains("操作成功", c.PostBack("/RMBase/SysFrontMenu/FrontMenu_List.aspx", "Save", new Dictionary<string, string> { { "ColID", "#aa2200" }, { "FonID", "#ffff00" } }));
            // The saved colours are written into color.css itself.
            Assert.Contains(".navbar, .menu-bar { background-color: #aa2200; color: #ffff00; }", c.Get("/Themes/Styles/color.css"));
            Assert.Contains("栏目背景色不能与栏目字体颜色相同", c.PostBack("/RMBase/SysFrontMenu/FrontMenu_List.aspx", "Save", new Dictionary<string, string> { { "ColID", "#ffff00" }, { "FonID", "" } }));
            Assert.Contains("操作成功", c.PostBack("/RMBase/SysFrontMenu/FrontMenu_List.aspx", "Save", new Dictionary<string, string> { { "ColID", "#aa2200" }, { "FonID", "#ffff00" }, { "Res", "on" } }));
            // With Res=on the posted colours are ignored and color.css goes back to #1c5fa5 on
            // #ffffff.
            Assert.Contains(".navbar, .menu-bar { background-color: #1c5fa5; color: #ffffff; }", c.Get("/Themes/Styles/color.css"));
        }

        [Fact]
        public void Register_NewMemberWaitsForApproval_DuplicateAccountRefused()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string tag = Tag(), account = "reg" + tag, dept = "Dept" + tag;
            // Importing a student first creates the department dept, so it appears in the
            // registration department list.
            ImportStudent(admin, tag, "imp" + tag, dept);
            var c = site.NewClient();
            string page = c.Get("/Member/Register.aspx");
            // The double space inside the expected markup is matched literally.
            Assert.Contains("name=\"i_User_A\"  type=\"text\" class=\"txt\" datacol=\"yes\" err=\"用户名\" checkexpession=\"NotNull\"", page);
            Assert.Contains("<a href=\"/Mall/RegisterDis.aspx\">注册说明</a>", page);
            Assert.Contains("须经管理员审核", c.Get("/Mall/RegisterDis.aspx"));
            // 部门选择: 页面脚本从 GetRegisterTo.ashx 取部门, 选项值为 "部门编号|所属部门"
            Assert.Contains("<select name=\"z_Org\" id=\"z_Org\"></select>", page);
            Assert.Contains("/RMBase/SysUser/GetRegisterTo.ashx?action=org", page);
            string orgs = c.Get("/RMBase/SysUser/GetRegisterTo.ashx?action=org");
            Assert.Contains("\"Obj2\":\"总部\"", orgs);
            // Captures Obj1, the id of the department whose Obj2 name is this run's dept.
            string org = Regex.Match(orgs, "\"Obj1\":\"([^\"]+)\",\"Obj2\":\"" + dept + "\"").Groups[1].Value;
            var form = new Dictionary<string, string> { { "z_Org", org + "|所属部门" }, { "i_User_A", account }, { "i_SysUp", "pw1" }, { "i_User_N", "Reg User" }, { "i_User_Sex", "1" }, { "i_E", account + "@x.com" } };
            Assert.Contains("注册成功", c.Post("/Member/Register.aspx", form));
            // Posting the same account again gets "2" instead of success.
            Assert.Equal("2", c.Post("/Member/Register.aspx", form).Trim());
            // 注册的账号待审核 (DeleteMark 2): 登录答 "2"
            var login = new Dictionary<string, string> { { "action", "login" }, { "user_Account", account }, { "userPwd", "pw1" } };
            Assert.Equal("2", c.Post("/Mall/MallLogin.ashx", login).Trim());
            // 管理员在学员列表勾选该学员, 点 "审核" (action=shenhe): 之后可以登录 ("3")
            string list = admin.PostBack("/Training/UserStudents/UserStudent_List.aspx", "lbtSearch", new Dictionary<string, string> { { "Searchwhere", "User_Account" }, { "txt_Search", account } });
            // The id is the checkbox value of the row whose account cell equals the account.
            string uid = Regex.Match(list, "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>[^<]*</td><td>" + account + "</td>").Groups[1].Value;
            // keys is the quoted id, escaped, e.g. 'abc' becomes %27abc%27.
            Assert.Equal("1", admin.Get("/Training/UserStudents/UserStudent_List.aspx?action=shenhe&keys=" + Uri.EscapeDataString("'" + uid + "'")).Trim());
            Assert.Equal("3", c.Post("/Mall/MallLogin.ashx", login).Trim());
            Assert.Contains("<td>" + account + "</td>", admin.Get("/Training/UserStudents/UserStudent_List.aspx?Organization_ID=" + Uri.EscapeDataString("'" + org + "'")));

            // Client c now logs in as admin to read the registration settings page.
            c.LoginAdmin();
            Assert.Contains("<td id=\"jihuo\">未激活</td>", c.Get("/RMBase/SysConfig/Zhuce.aspx"));
        }

        /// <summary>管理员按模板 (DownExcel.ashx) 导入一个学员, 部门 org 不存在时导入时建立</summary>
        internal static void ImportStudent(SiteClient c, string tag, string account, string org)
        {
            // Fetches the raw template bytes through HttpClient and reads them as an .xls (HSSF)
            // workbook.
            var book = new HSSFWorkbook(new MemoryStream(c.Http.GetByteArrayAsync("/Training/UserStudents/DownExcel.ashx").Result));
            var header = book.GetSheet("Sheet1").GetRow(0);
            var row = book.GetSheet("Sheet1").CreateRow(1);
            var values = new Dictionary<string, string> { { "用户名", account }, { "密码", "pw2" }, { "姓名", "Name" + tag }, { "工号或学号", "N" + tag }, { "性别", "男" }, { "邮箱", account + "@x.com" }, { "电话号码", "139" }, { "部门", org }, { "角色", "学员" } };
            // Each header cell is looked up by its text and unknown headers get an empty cell, so
            // the row follows the template's column order; LastCellNum is one past the last index.
            for (int i = 0; i < header.LastCellNum; i++)
                row.CreateCell(i).SetCellValue(values.ContainsKey(header.GetCell(i).StringCellValue) ? values[header.GetCell(i).StringCellValue] : "");
            var ms = new MemoryStream();
            book.Write(ms);
            // No extra fields are posted; the workbook goes in the file field named account.xls.
            Assert.Contains("操作成功", MultipartPostBack.Send(c, "/Training/UserStudents/AddUserForm.aspx", "Save", new Dictionary<string, string>(), "file", account + ".xls", ms.ToArray()));
        }

        [Fact]
        public void Students_ImportedFromTheTemplate_AreListedQueriedAndPrinted()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            string tag = Tag(), account = "stu" + tag, org = "Class" + tag;
            ImportStudent(c, tag, account, org);

            Assert.Contains("<td>" + account + "</td>", c.Get("/Training/UserStudents/UserStudent_List.aspx"));
            // The department id sits in a hidden span right after the department name in the left
            // tree.
            string orgId = Regex.Match(c.Get("/Training/UserStudents/UserStudent_Left.aspx"), org + "<span style='display:none'>([^<]+)</span>").Groups[1].Value;
            Assert.NotEqual("", orgId);
            Assert.Contains("<td>" + account + "</td><td>Name" + tag + "</td>", c.Get("/Training/UserStudents/UserStudent_List.aspx?Organization_ID=" + Uri.EscapeDataString("'" + orgId + "'")));
            // 分页的 "转到" 超过末页 (部门记在会话里, 一页): 显示末页和它的行
            Assert.Matches("<td>" + account + "</td>[\\s\\S]*共 1 条记录 每页 15 条 第 1/1 页", c.PostBack("/Training/UserStudents/UserStudent_List.aspx", "PageControl1", new Dictionary<string, string> { { "__EVENTARGUMENT", "9" } }));
            // 部门有两页: 在第 2 页上查询该学员, 从第 1 页显示他的行
            for (int i = 0; i < 15; i++) ImportStudent(c, tag + i, "pg" + i + tag, org);
            string page2 = c.PostBack("/Training/UserStudents/UserStudent_List.aspx", "PageControl1", new Dictionary<string, string> { { "__EVENTARGUMENT", "2" } });
            Assert.Contains("第 2/2 页", page2);
            // The search is built by hand from page 2's hidden fields so that it is posted from
            // page 2's view state.
            var search = SiteClient.HiddenFields(page2);
            search["__EVENTTARGET"] = "lbtSearch"; search["__EVENTARGUMENT"] = ""; search["Searchwhere"] = "User_Account"; search["txt_Search"] = account;
            Assert.Matches("<td>" + account + "</td>[\\s\\S]*共 1 条记录 每页 15 条 第 1/1 页", c.Post("/Training/UserStudents/UserStudent_List.aspx", search));
            // The reply carries JSON inside a string, hence the backslash-escaped quotes in the
            // expected text.
            string json = "{\"userlist\":[\"User_Account|" + account + "\"],\"orglist\":[\"" + orgId + "\"]}";
            Assert.Contains("\\\"User_Account\\\":\\\"" + account + "\\\"", c.Post("/Training/UserStudents/User_serlect.ashx", new Dictionary<string, string> { { "json", json } }));
            // 学习状态: 首次打开 (学员首页的链接 ?isok=ok) 和查询按钮回发 (表单提交到 ?isok=ok), 每个学员只列一次
            Assert.Contains("<a href=\"/Training/UserStudents/StudentStatus.aspx?isok=ok\" target=\"right\">学习状态</a>", c.Get("/Training/UserStudents/UserStudent_Index.aspx"));
            // Assert.Single requires exactly one match, so the student is listed once, not once
            // per row joined.
            Assert.Single(Regex.Matches(c.Get("/Training/UserStudents/StudentStatus.aspx?isok=ok"), "Name" + tag + " </a>"));
            // The postback sends no button and empty start and end dates.
            Assert.Single(Regex.Matches(c.PostBack("/Training/UserStudents/StudentStatus.aspx?isok=ok", null, new Dictionary<string, string> { { "StudentStatus_Start", "" }, { "StudentStatus_End", "" } }), "Name" + tag + " </a>"));

            var s = site.NewClient();
            // Imported students log in with the template password pw2.
            s.Login(account, "pw2");
            Assert.Contains("<p>Name" + tag + "</p>", s.Get("/RMBase/SysOrg/StuPrint.aspx"));
            // 导入时新建的角色“学员”也给了导入的学员: 发给这个角色的公告学员能看到 (没有发布公告的页面: 公告行由测试写入)
            site.WriteRows("INSERT INTO PRINOVIO_Affichet (Affichet_Id, Affichet_Name, Affichet_Content, Affichet_UserName, DeleteMark) VALUES ('aff-" + tag + "', 'Students " + tag + "', '', '系统管理员', 1);"
                + "INSERT INTO PRINOVIO_AffichetUserGroup (AffichetUserGroup_Id, AffichetUserGroup_AffichetId, AffichetUserGroup_UserClass, AffichetUserGroup_ClassId, AffichetUserGroup_ClassName, DeleteMark)"
                + " SELECT newid(), 'aff-" + tag + "', '所属角色', Roles_ID, Roles_Name, 1 FROM Base_Roles WHERE Roles_Name='学员' AND DeleteMark=1");
            Assert.Contains("Students " + tag, s.Get("/Mall/Affichet/Affichet_List.aspx"));
        }

        [Fact]
        public void ConfigurableForm_MemberAddedListedAndEdited_GetFormFillsTheEdit()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // 会员表单 (表单 Member_Main) 和会员列表 (Member_Member_List) 的定义随 db/schema.sql 提供
            string code = "M" + Tag();
            Assert.Contains("name='i_Member_Phone1'", c.Get("/Member/Member_From.aspx"));
            Assert.Contains("增加成功", c.Post("/Member/Member_From.aspx", new Dictionary<string, string> { { "i", "Member_Main" }, { "i_Member_CODE", code }, { "i_Member_Name", "Zhang" }, { "i_Member_SEX", "男" }, { "i_Member_Phone1", "139" }, { "i_Member_Email", "" }, { "aud", "A" } }));
            // 列表: 勾选会员, "编辑选中的会员" 打开 Member_From.aspx?Member_ID=, GetForm.ashx 填入字段值
            string list = c.Get("/Member/Member_List.aspx");
            Assert.Contains("onclick=\"edit()\">编辑选中的会员</a>", list);
            // The id is the checkbox value of the row showing exactly the values just saved.
            string id = Regex.Match(list, "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>" + code + "</td><td>Zhang</td><td>男</td><td>139</td>").Groups[1].Value;
            Assert.NotEqual("", id);
            string form = c.Get("/Member/Member_From.aspx?Member_ID=" + id);
            Assert.Contains("name=\"Member_ID\" value=\"" + id + "\"", form);
            // The hex token passed to GetInput is what GetForm.ashx takes as w.
            string w = Regex.Match(form, "GetInput\\('([0-9A-F]+)'\\)").Groups[1].Value;
            // The reply is a script that sets each form field from the stored record.
            Assert.Equal("$(\"#i_Member_CODE\").val(\"" + code + "\");$(\"#i_Member_Name\").val(\"Zhang\");$(\"#i_Member_SEX\").val(\"男\");$(\"#i_Member_Phone1\").val(\"139\");$(\"#i_Member_Email\").val(\"\");", c.Get("/Ajax/GetForm.ashx?w=" + w));
            Assert.Contains("编辑成功", c.Post("/Member/Member_From.aspx", new Dictionary<string, string> { { "i", "Member_Main" }, { "i_Member_CODE", code }, { "i_Member_Name", "Zhang" }, { "i_Member_SEX", "女" }, { "i_Member_Phone1", "0400111222" }, { "i_Member_Email", "" }, { "aud", "U" }, { "Member_ID", id } }));
            // The same token reads the edited record, so the new phone number appears.
            Assert.Contains("$(\"#i_Member_Phone1\").val(\"0400111222\");", c.Get("/Ajax/GetForm.ashx?w=" + w));
            Assert.Contains("<td>" + code + "</td><td>Zhang</td><td>女</td><td>0400111222</td>", c.Get("/Member/Member_List.aspx"));
        }

        [Fact]
        public void MemberCentre_ShowsTheProfile_PostsAMessageWithAFile()
        {
            var c = site.NewClient();
            c.Get("/Member/MemberCenter.aspx");
            // Anonymous access redirects to the login page.
            Assert.EndsWith("/Frame/Login.aspx", c.Last.RequestMessage.RequestUri.AbsolutePath);
            c.LoginAdmin();
            string centre = c.Get("/Member/MemberCenter.aspx");
            Assert.Contains("系统管理员", centre);
            // 头像: User_Image.ashx 答会员的图片 (没有时答默认头像)
            Assert.Contains("<img src=\"/Mall/User_Image.ashx?id=48f3889c-af8d-401f-ada2-c383031af92d\" alt=\"头像\"", centre);
            c.Get("/Mall/User_Image.ashx?id=48f3889c-af8d-401f-ada2-c383031af92d");
            // The media type is compared exactly, including the capital J.
            Assert.Equal("image/Jpeg", c.Last.Content.Headers.ContentType.MediaType);
            // 会员中心的发言框: 选了附件先发给 UploadFile.ashx (文件域 fillName), 它的回答作 imgstr 随发言发给 iMessage.ashx (action=msg)
            Assert.Contains("<b id=\"username\">系统管理员</b>", c.Get("/Member/stuInfo_mobile.aspx"));
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("notes")), "fillName", "notes.txt");
            string up = c.Post("/Member/UploadFile.ashx", content);
            // The reply is "path,name,extension"; the path is digits, then 32 hex digits, then
            // .txt.
            Assert.Matches("^/Resources/SharesFiles/\\d+[0-9a-f]{32}\\.txt,notes,\\.txt$", up);
            // 紧接着 (同一秒) 再传一个附件: 另存一个文件, 前一个不被覆盖
            content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("more")), "fillName", "more.txt");
            // The second upload in the same second gets a different path, and the first file still
            // holds "notes".
            Assert.NotEqual(up.Split(',')[0], c.Post("/Member/UploadFile.ashx", content).Split(',')[0]);
            Assert.Equal("notes", c.Get(up.Split(',')[0]));
            string text = "Hello " + Tag();
            // The whole upload reply goes in imgstr, and "100" is the expected answer.
            Assert.Equal("100", c.Post("/Member/iMessage.ashx", new Dictionary<string, string> { { "action", "msg" }, { "imsg", text }, { "imgstr", up } }).Trim());
            // 发言框下面列出我发表的信息 (和回复), 页面脚本取自 GetMessige.ashx
            const string mine = "/Training/UserMessige/GetMessige.ashx?PageSize=10&PageIndex=1&orderfile=Messige_Date&ordertype=desc";
            Assert.Contains(mine, centre);
            string msgs = c.Get(mine);
            Assert.Contains(text, msgs);
            // The listed message carries the attachment path.
            Assert.Contains(up.Split(',')[0], msgs);
        }

        [Fact]
        public void ErrorPage_ShowsTheLastUnhandledError()
        {
            var c = site.NewClient();
            string body = c.Get("/Member/MyCollection.aspx");//未登录: 页面出错, 转到错误页
            // IsServerError decides from the final response and body whether the site reported a
            // server error.
            Assert.True(SiteClient.IsServerError(c.Last, body));
            // The error label shows the failing page path followed by the exception name.
            Assert.Matches("<span id=\"Label1\">[^<]*/Member/MyCollection.aspx: NullReferenceException", body);
        }
    }
}
