/*
 * Tests courseware and the learning pages. NewType and NewCourse are internal helpers, also called
 * from other test classes; they create a top-level category and a course in it through the admin
 * forms, then scrape the new ids back from the listings. One test uploads a video and adds a timed
 * script to it. Another takes a student from a learning plan to the PC and mobile course pages and
 * downloads an attachment. A third saves a learning model that then appears as a choice on the
 * course form.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>课件的视频上传和脚本, 学员从培训计划打开课程学习 (PC 和手机页面)</summary>
    [Collection("Site")]
    public class LearnPagesTests
    {
        private readonly SiteFixture site;
        public LearnPagesTests(SiteFixture site) { this.site = site; }

        /// <summary>经分类页新建一个顶层课件分类, 返回分类编号</summary>
        internal static string NewType(SiteClient c, string name)
        {
            // The save result is not checked; the lookup below returns an empty id if no category
            // was made.
            c.PostBack("/Training/Courseware/CoursewareType_Form.aspx", "Save", new Dictionary<string, string> { { "CoursewareType_CtName", name }, { "CoursewareType_ParentId", "" }, { "CoursewareType_SortCode", "1" } });
            // The name goes into the pattern unescaped, so it has to be free of regex
            // metacharacters.
            return Regex.Match(c.Get("/Training/Courseware/CoursewareType_Get.ashx"), "<CoursewareType_CtId>([^<]+)</CoursewareType_CtId>\\s*<CoursewareType_ParentId>0</CoursewareType_ParentId>\\s*<CoursewareType_CtName>" + name + "<").Groups[1].Value;
        }

        /// <summary>经分类页和课件页新建一门 30 分钟的课 (state 0 公开课), 一节视频 (video), 下载权限给 users; 返回课件编号</summary>
        internal static string NewCourse(SiteClient c, string name, string video, string users, string state = "0")
        {
            // Each course gets its own category named Type <name>, so that category's list can be
            // searched by the course name.
            string typeId = NewType(c, "Type " + name);
            // The course has a single part titled intro, whose path is video, with chapter 1,
            // trial allowed and sort 1; users is the download-permission entry.
            Assert.Contains("操作成功", MultipartPostBack.Send(c, "/Training/Courseware/Courseware_Form.aspx", "Save", new Dictionary<string, string> {
                { "Courseware_CsName", name }, { "Courseware_CtId", typeId }, { "Courseware_SumDate", "30" }, { "Courseware_Xuefen", "2" }, { "Courseware_Price", "0" }, { "Courseware_State", state },
                { "Courseware_SortNo", "1" }, { "Courseware_Pattern", "大屏模式" }, { "dd_type", "0" }, { "users", users },
                { "filename", "intro" }, { "filepath", video }, { "filenid", "" }, { "fileChapters", "1" }, { "fileTrySess", "允许" }, { "fileSort", "1" } }, "FileUpload1"));
            // The id is the checkbox value of the row whose name cell equals the escaped course
            // name.
            string id = Regex.Match(c.Get("/Training/Courseware/CS_List.aspx?ctKey=" + typeId), "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>" + Regex.Escape(name) + "</td>").Groups[1].Value;
            Assert.NotEqual("", id);
            return id;
        }

        [Fact]
        public void UploadedVideo_IsACoursePart_WithAScriptAtItsTime()
        {
            var c = site.NewClient(); c.LoginAdmin();
            var up = new MultipartFormDataContent();
            up.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("mp4 data")), "Filedata", "lesson.mp4");
            // The upload handler answers with the stored path, which must lie under
            // /Resources/movie/ and becomes the part's video.
            string video = c.Post("/Training/Courseware/Courseware_movieAdd.ashx", up).Trim();
            Assert.StartsWith("/Resources/movie/", video);
            string id = NewCourse(c, "Scripted Course", video, "");
            // 课件列表选一行, "脚本" 按钮打开它的脚本页
            Assert.Contains("/Training/Courseware/Courseware_Script.aspx?CoursewareKey=", c.Get("/Training/Courseware/CS_List.aspx"));

            // The script page renders one button per part, calling OnButton with the part id and
            // fv0; the button labelled intro gives the id used by the script form.
            string part = Regex.Match(c.Get("/Training/Courseware/Courseware_Script.aspx?CoursewareKey=" + id), "OnButton\\('([^']+)',fv0\\)\">intro<").Groups[1].Value;
            Assert.NotEqual("", part);
            // Adds a script entry titled Key point at 12 seconds into the part.
            Assert.Contains("操作成功", c.PostBack("/Training/Courseware/Courseware_Script_Form.aspx?cskey=" + id + "&cs_ID=" + part, "Save",
                new Dictionary<string, string> { { "Script_Title", "Key point" }, { "Script_Time", "12" }, { "Script_Content", "remember this" }, { "Script_PranterID", "0" } }));
            Assert.Contains("Key point <font color='#999'>[12秒]</font>", c.Get("/Training/Courseware/Courseware_GetScript.ashx?id=" + part));
            // The part's player settings carry the video path, plus the script's time and title as
            // k and n.
            Assert.Contains("var fv0= {f: '" + video + "',c: 0,p:1,k: '12',n: 'Key point',b: 0};", c.Get("/Training/Courseware/Courseware_Script.aspx?CoursewareKey=" + id));
            // 一节的地址也可以是带参数的流地址 (问号后有点)
            string stream = NewCourse(c, "Stream Course", "http://media.example/play?file=intro.mp4", "");
            Assert.Contains(">intro<", c.Get("/Training/Courseware/Courseware_Script.aspx?CoursewareKey=" + stream));
        }

        [Fact]
        public void Student_OpensACourseFromTheirPlan_AndDownloadsItsFile()
        {
            var c = site.NewClient(); c.LoginAdmin();
            // Organization id, the class 所属部门 and the name 总部; used both as the course's download
            // permission and as the plan's audience.
            const string hq = "00000000-0000-0000-0000-0000000000a1|所属部门|总部";
            string id = NewCourse(c, "Plan Course", "/Resources/Video/intro.mp4", hq);
            var up = new MultipartFormDataContent();
            up.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("read me")), "Filedata", "handout.txt");
            // Uploading the attachment for the course answers 1.
            Assert.Equal("1", c.Post("/Training/Courseware/UpLoadShares.ashx?key=" + id, up).Trim());
            // The plan holds the course through checkbox_cs 1|<id>, together with row 1's name,
            // score, select, duration and learn fields.
            Assert.Contains("操作成功", c.PostBack("/Training/plan/Plan_Form.aspx", null, new Dictionary<string, string> {
                { "PlanName", "Learning Plan" }, { "PlanStarData", "2020-01-01" }, { "PlanEndData", "2099-12-31" }, { "SortIndex", "1" }, { "hege", "buxian" }, { "PlanDescribe", "" },
                { "checkbox_cs", "1|" + id }, { "checkbox_name_1", "Plan Course" }, { "checkbox_score_1", "2" }, { "checkbox_select_1", "1" }, { "checkbox_date_1", "30" }, { "checkbox_Lear_1", "0" }, { "users", hq } }));

            // 另一部门 (导入学员时建立, 人员选择从 GetRegisterTo.ashx 列出) 的计划: 只有该部门的人在 "我的学习" 看到
            string tag = System.Guid.NewGuid().ToString("N").Substring(0, 8);
            PlatformTests.ImportStudent(c, tag, "lrn" + tag, "Other" + tag);
            // The department's id is read from the org listing by its name Other<tag>.
            string other = Regex.Match(c.Get("/RMBase/SysUser/GetRegisterTo.ashx?action=org"), "\"Obj1\":\"([^\"]+)\",\"Obj2\":\"Other" + tag + "\"").Groups[1].Value;
            Assert.NotEqual("", other);
            Assert.Contains("操作成功", c.PostBack("/Training/plan/Plan_Form.aspx", null, new Dictionary<string, string> {
                { "PlanName", "Other Plan" + tag }, { "PlanStarData", "2020-01-01" }, { "PlanEndData", "2099-12-31" }, { "SortIndex", "1" }, { "hege", "buxian" }, { "PlanDescribe", "" },
                { "checkbox_cs", "1|" + id }, { "checkbox_name_1", "Plan Course" }, { "checkbox_score_1", "2" }, { "checkbox_select_1", "1" }, { "checkbox_date_1", "30" }, { "checkbox_Lear_1", "0" }, { "users", other + "|所属部门|Other" + tag } }));
            // The admin belongs to the first plan's audience, not to the other department, so the
            // other plan must not appear in the admin's list.
            string mine = c.Get("/Training/Learn/MyLearn_List.aspx");
            Assert.DoesNotContain("Other Plan" + tag, mine);
            var s = site.NewClient(); s.Login("lrn" + tag, "pw2");
            Assert.Contains("Other Plan" + tag + "<", s.Get("/Training/Learn/MyLearn_List.aspx"));
            // The plan id comes from the Learn_List link in the admin's list; an optional span may
            // come before the plan name.
            string plan = Regex.Match(mine, "Learn_List.aspx\\?key=([^']+)' >(?:<span[^>]*>[^<]*</span>)?Learning Plan<").Groups[1].Value;
            Assert.NotEqual("", plan);
            Assert.Contains("/Training/Learn/LearnPC.aspx?key=" + id + "&plankey=" + plan, c.Get("/Training/Learn/Learn_List.aspx?key=" + plan));
            string pc = c.Get("/Training/Learn/LearnPC.aspx?key=" + id + "&plankey=" + plan);
            Assert.Contains("<h1 id=\"csname\">Plan Course</h1>", pc);
            // The attachment is stored under /Resources/SharesFiles/ with a .txt extension and is
            // listed by its name without the extension.
            Assert.Matches("href=\"/Resources/SharesFiles/[^\"]+\\.txt\" ?><img[^>]*/>handout</a>", pc);
            // 附件的“点击下载”: learn.js 的 DownFile 经 Download_recording.ashx 普通下载
            Match down = Regex.Match(pc, "onclick=\"DownFile\\('([^']+)','handout'\\);\">点击下载</a>");
            Assert.True(down.Success);
            // The handler returns the file's content, so the text uploaded above comes back.
            Assert.Equal("read me", c.Get("/Mall/Download_recording.ashx?action=OrdinaryDown&status=1&Shares_SaId=" + down.Groups[1].Value + "&Shares_FileName=handout"));

            // The mobile course center for this plan links the course with Isokay=yes.
            Assert.Contains("/Training/Learn/LearnMoblie.aspx?Isokay=yes&key=" + id, c.Get("/Training/Learn/course_center.aspx?action=exampaper&planid=" + plan));
            Assert.Contains(">intro</a></li>", c.Get("/Training/Learn/LearnMoblie.aspx?key=" + id));
        }
        [Fact]
        public void LearningModel_SavedOnItsForm_IsOfferedOnTheCourseForm_DuplicateNameReported()
        {
            var c = site.NewClient(); c.LoginAdmin();
            Assert.Contains("<a href=\"/Training/Learn/Learn_Custom_Sys.aspx\">新增</a>", c.Get("/Training/Learn/LearnModel_List.aspx"));
            string form = c.Get("/Training/Learn/Learn_Custom_Sys.aspx");
            Assert.Contains("/Training/Learn/AddLearningModel.ashx", form);
            // 表单的脚本: 先问 GetLearningModel.ashx 名称是否已有 (0 没有), 再交给 AddLearningModel.ashx
            Assert.Equal("0", c.Post("/Training/Learn/GetLearningModel.ashx", new Dictionary<string, string> { { "Name", "双屏模式" }, { "Key", "" } }).Trim());
            // Saving with an empty ID adds a new model, and the handler answers True.
            Assert.Equal("True", c.Post("/Training/Learn/AddLearningModel.ashx", new Dictionary<string, string> { { "Name", "双屏模式" }, { "ID", "" }, { "Data", "{\"left\":\"video\"}" } }));
            Assert.Equal("1", c.Post("/Training/Learn/GetLearningModel.ashx", new Dictionary<string, string> { { "Name", "双屏模式" }, { "Key", "" } }).Trim());
            // 列在 "学习模式" 列表, 工具栏 "查看" 按选中行打开它的表单
            string model = Regex.Match(c.Get("/Training/Learn/LearnModel_List.aspx"), "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>双屏模式</td>").Groups[1].Value;
            Assert.NotEqual("", model);
            Assert.Contains("<h2 id=\"name\">双屏模式</h2>", c.Get("/Training/Learn/Learn_Custom_Sys.aspx?Key=" + model));
            // The saved name becomes an option on the course form.
            Assert.Contains("<option value=\"双屏模式\">双屏模式</option>", c.Get("/Training/Courseware/Courseware_Form.aspx"));
        }
    }
}
