using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>J6-J10, J31: 课件、附件共享、Office 预览、学习、学习设置、资源库, 都通过站点的页面和 handler</summary>
    [Collection("Site")]
    public class CoursewareTests
    {
        private readonly SiteFixture site;
        public CoursewareTests(SiteFixture site) { this.site = site; }
        private const string Video = "/Resources/Video/intro.mp4";

        /// <summary>回发一个带文件框的表单 (浏览器总会发出空的文件部分)</summary>
        private static string PostBackMultipart(SiteClient c, string url, string button, IDictionary<string, string> fields)
        {
            string page = c.Get(url);
            var form = SiteClient.HiddenFields(page);
            foreach (Match m in Regex.Matches(page, "<input name=\"(\\w+)\"[^>]*type=\"text\"(?: value=\"([^\"]*)\")?"))
                form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(page, "<select name=\"(\\w+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match o = Regex.Match(m.Groups[2].Value, "selected=\"selected\" value=\"([^\"]*)\"");
                if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"");
                form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(o.Groups[1].Value);
            }
            foreach (var f in fields) form[f.Key] = f.Value;
            form["__EVENTTARGET"] = button;
            var content = new MultipartFormDataContent();
            foreach (var f in form) content.Add(new StringContent(f.Value ?? "", Encoding.UTF8), f.Key);
            content.Add(new ByteArrayContent(new byte[0]), "FileUpload1", "\"\"");
            return c.Post(url, content);
        }

        private static string Upload(SiteClient c, string url, string name, byte[] data)
        {
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(data), "Filedata", name);
            return c.Post(url, content).Trim();
        }

        [Fact]
        public void J6_Courseware_AddedThroughTheForm_IsListed_EditRenames_EmptyNameRefused()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string id = LearnPagesTests.NewCourse(c, "Safety Basics", Video, "");
            Assert.Contains("Safety Basics", c.Get("/Training/Courseware/Courseware_Form.aspx?CoursewareKey=" + id));

            string r = PostBackMultipart(c, "/Training/Courseware/Courseware_Form.aspx?CoursewareKey=" + id, "Save", new Dictionary<string, string> { { "Courseware_CsName", "Safety Advanced" }, { "Courseware_SumDate", "45" },
                { "Courseware_Price", "88" }, { "Courseware_recommended", "on" } });
            Assert.Contains("操作成功", r);
            string list = c.Get("/Training/Courseware/CS_List.aspx");
            Assert.Contains("<td>Safety Advanced</td>", list);
            Assert.DoesNotContain("<td>Safety Basics</td>", list);
            // 推荐的课程带价格出现在商城首页 (和 H5 首页) 的推荐列表
            Assert.Matches("\"Courseware_CsName\":\"Safety Advanced\"[^}]*\"Courseware_Price\":88", c.Get("/APPH5/API/Home.ashx?action=homelist"));

            r = PostBackMultipart(c, "/Training/Courseware/Courseware_Form.aspx", "Save", new Dictionary<string, string> { { "Courseware_CsName", "" }, { "Courseware_SumDate", "10" } });
            Assert.DoesNotContain("操作成功", r);
        }

        [Fact]
        public void J7_SharedFile_UploadedToACourse_IsListedAndGrouped_BadExtensionRefused()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string id = LearnPagesTests.NewCourse(c, "Shared Course", Video, "");
            Assert.Equal("1", Upload(c, "/Training/Courseware/UpLoadShares.ashx?key=" + id, "handout.txt", Encoding.UTF8.GetBytes("read me")));
            Assert.Equal("-3", Upload(c, "/Training/Courseware/UpLoadShares.ashx?key=" + id, "virus.exe", new byte[] { 1, 2 }));
            string list = c.Get("/Training/Courseware/CS_SharesList.aspx?CoursewareKey=" + id);
            Assert.Contains(">handout</a>", list);
            Assert.DoesNotContain("virus", list);
            Assert.Matches("<td>Shared Course</td><td>1</td>", c.Get("/Training/Courseware/CS_SharesGroup.aspx"));
        }

        [Fact]
        public void J8_OfficeDocument_OpenedFromTheCourseFiles_IsConvertedAndShownAsPdf_MissingFileReported()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string id = LearnPagesTests.NewCourse(c, "Office Course", Video, "");
            Assert.Equal("1", Upload(c, "/Training/Courseware/UpLoadShares.ashx?key=" + id, "plan.doc", Encoding.ASCII.GetBytes("{\\rtf1\\ansi Preview me}")));
            string link = Regex.Match(c.Get("/Training/Learn/Learn_SharesList.aspx?Key=" + id), "href='(/Training/Courseware/Office/OfficeShow.aspx\\?p=[0-9A-F]+&key=" + id + ")'").Groups[1].Value;
            Assert.NotEqual("", link);
            // 预览页的脚本把文件路径交给 GetOffice.ashx, 答 go 后显示生成的 PDF
            string show = c.Get(link);
            string path = Regex.Match(show, "GetOffice.ashx', \\{ p: '([^']+)' \\}").Groups[1].Value;
            Assert.StartsWith("/Resources/SharesFiles/", path);
            Assert.Equal("go", c.Post("/Training/Courseware/Office/GetOffice.ashx", new Dictionary<string, string> { { "p", path } }).Trim());
            Assert.StartsWith("%PDF", c.Get(Regex.Match(show, "var pdf = '([^']+)'").Groups[1].Value));
            Assert.Equal("找不到指定文件！", c.Post("/Training/Courseware/Office/GetOffice.ashx", new Dictionary<string, string> { { "p", "/Resources/none.doc" } }).Trim());
        }

        [Fact]
        public void J9_Learning_RecordsTimeProgressInteractionsAndNotes()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string id = LearnPagesTests.NewCourse(c, "Learn Course", Video, "");
            string chapters = c.Get("/Training/Learn/Learn_CustomGet.ashx?Code=Chapter&Key=" + id);
            string part = Regex.Match(chapters, "'([0-9a-f-]{36})'\\)\">intro<").Groups[1].Value;
            Assert.NotEqual("", part);

            c.Get("/Training/Learn/Interacts.ashx?t=1&time=600&Key=" + id);
            Assert.Contains("<span id=\"jindu_num\">10</span>/<span id=\"jindu_count\">30</span>", c.Get("/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=" + id));

            // 学习页: 笔记框和这一节的互动; 脚本 (learn.js) 记下播放到的时间, 存取笔记
            string pc = c.Get("/Training/Learn/LearnPC.aspx?key=" + id);
            Assert.Contains("<ul id=\"notesMain\"></ul>", pc);
            Assert.Contains("onclick=\"saveNote(learnKey)\"", pc);
            Assert.Contains("keepPlayTime(learnKey);", pc);
            Assert.Contains("'/Training/Learn/Learn_Interacts.aspx?Key=' + learnKey + '&pid='", pc);
            c.Get("/Training/Learn/CSStuTime.ashx?key=" + id + "&action=set&time=125");
            Assert.Equal("125", c.Get("/Training/Learn/CSStuTime.ashx?key=" + id + "&action=get").Trim());

            Assert.Contains("ChartText", c.Get("/Training/Learn/Learn_Interacts.aspx?Key=" + id + "&pid=" + part));
            Assert.EndsWith("ok", c.Get("/Training/Learn/Interacts.ashx?Key=" + id + "&pid=" + part + "&Time=0&ChartText=question+one").Trim());
            Assert.Contains("question one", c.Get("/Training/Learn/GetInteracts.ashx?action=Interacts&key=" + id + "&pid=" + part));
            Assert.Equal("ok", c.Get("/Training/Learn/notes.ashx?action=save&Key=" + id + "&pid=" + part + "&Time=7&Text=remember+this").Trim());
            Assert.Contains("$(\"#notesMain\").prepend(\"<li", c.Get("/Training/Learn/notes.ashx?action=getnotes&pid=" + part));
        }

        [Fact]
        public void J10_LearnSetting_SwitchedOnTheForm_ShowsInTheList_AndHoldsInteractionsForReview()
        {
            var c = site.NewClient(); c.LoginAdmin();
            const string review = "2D3A59D3-DA7C-65F2-2AFA-59E020238CC5"; // 学习互动需审核
            string id = LearnPagesTests.NewCourse(c, "Review Course", Video, "");
            Assert.Contains("操作成功", c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=" + review, "Save", new Dictionary<string, string> { { "Set_IsOpen", "0" } }));
            try
            {
                Assert.Contains("<td>学习互动需审核</td><td>学习互动需审核</td><td>开启</td>", c.Get("/Training/LearnToSet/LearnToSet_List.aspx"));
                Assert.Equal("1ok", c.Get("/Training/Learn/Interacts.ashx?Time=3&Text=held+back&pid=p1&Key=" + id).Trim());
                Assert.DoesNotContain("held back", c.Get("/Training/Learn/Interacts.ashx?Time=3&pid=p1&Key=" + id));
            }
            finally
            {
                c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=" + review, "Save", new Dictionary<string, string> { { "Set_IsOpen", "1" } });
            }
            Assert.Contains("<td>学习互动需审核</td><td>学习互动需审核</td><td>关闭</td>", c.Get("/Training/LearnToSet/LearnToSet_List.aspx"));
        }

        [Fact]
        public void J31_Resource_AddedOnTheForm_IsListedAndServedByType_EditKeepsTheTypeName()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string manuals = LearnPagesTests.NewType(c, "Manuals"), forms = LearnPagesTests.NewType(c, "Forms");
            string r = c.PostBack("/Training/ResourceLibrary/ResourceLibrary_Form.aspx", "Save", new Dictionary<string, string> {
                { "Resource_Name", "Handbook" }, { "Resource_Url", "/Resources/SharesFiles/handbook.pdf" }, { "Resource_TypeID", manuals }, { "Resource_TypeName", "Manuals" },
                { "Resource_Code", "1" }, { "Resource_IsShow", "1" }, { "Resource_Dis", "staff handbook" } });
            Assert.Contains("操作成功", r);
            Match row = Regex.Match(c.Get("/Training/ResourceLibrary/ResourceLibrary_List.aspx"), "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>Handbook</td><td>Manuals</td><td>pdf</td>");
            Assert.True(row.Success);
            string json = c.Get("/Training/ResourceLibrary/ResourceLibrary_Get.ashx?action=GetAllByResource_TypeID&CodeType=1&TypeKey=" + manuals);
            Assert.Contains("\"Resource_Name\":\"Handbook\"", json);
            Assert.Equal("[]", c.Get("/Training/ResourceLibrary/ResourceLibrary_Get.ashx?action=GetAllByResource_TypeID&CodeType=2&TypeKey=" + manuals).Trim());

            // 编辑页换分类: 列表显示新分类的名称
            Assert.Contains("操作成功", PostBackMultipart(c, "/Training/ResourceLibrary/ResourceLibraryEdit.aspx?key=" + row.Groups[1].Value, "Save", new Dictionary<string, string> { { "Resource_TypeID", forms } }));
            Assert.Contains("<td>Handbook</td><td>Forms</td><td>pdf</td>", c.Get("/Training/ResourceLibrary/ResourceLibrary_List.aspx"));
        }
    }
}
