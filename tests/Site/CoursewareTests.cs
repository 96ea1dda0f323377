/*
 * Tests courseware through the site as an admin: editing a course and deleting a type branch,
 * shared attachments, Office files shown as PDF, learning time and notes, switches that hold
 * interactions, orders and reviews for approval, and the resource library. Courses come from
 * LearnPagesTests.NewCourse, all using the same video path. PostBackMultipart replays a page's
 * current field values with overrides as a multipart postback, and Upload posts a single file.
 * Tests that switch site-wide settings switch them back in finally blocks, because every test in
 * the "Site" collection uses the same site.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>课件、附件共享、Office 预览、学习、学习设置、资源库, 都通过站点的页面和 handler</summary>
    [Collection("Site")]
    public class CoursewareTests
    {
        /// <summary>
        /// Shared "Site" collection fixture; each test gets its own client from it.
        /// </summary>
        private readonly SiteFixture site;
        public CoursewareTests(SiteFixture site) { this.site = site; }
        /// <summary>
        /// Media path given to every course these tests create.
        /// </summary>
        private const string Video = "/Resources/Video/intro.mp4";

        /// <summary>回发一个带文件框的表单 (浏览器总会发出空的文件部分)</summary>
        private static string PostBackMultipart(SiteClient c, string url, string button, IDictionary<string, string> fields)
        {
            // Fetches the page first, so the post carries its current hidden fields and shown
            // values.
            string page = c.Get(url);
            var form = SiteClient.HiddenFields(page);
            // Matches only text inputs whose name comes before type="text" and whose value, if
            // any, comes after it. A missing value gives "" and posts the field empty.
            foreach (Match m in Regex.Matches(page, "<input name=\"(\\w+)\"[^>]*type=\"text\"(?: value=\"([^\"]*)\")?"))
                form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(m.Groups[2].Value);
            // Each select posts its selected option, or else its first one, as a browser does. The
            // selected pattern expects selected="selected" before value.
            foreach (Match m in Regex.Matches(page, "<select name=\"(\\w+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match o = Regex.Match(m.Groups[2].Value, "selected=\"selected\" value=\"([^\"]*)\"");
                if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"");
                form[m.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(o.Groups[1].Value);
            }
            // Caller fields are applied last, so they override anything read from the page.
            foreach (var f in fields) form[f.Key] = f.Value;
            // In ASP.NET WebForms, __EVENTTARGET names the control whose postback event runs, here
            // the save button.
            form["__EVENTTARGET"] = button;
            var content = new MultipartFormDataContent();
            // Null values are posted as empty strings.
            foreach (var f in form) content.Add(new StringContent(f.Value ?? "", Encoding.UTF8), f.Key);
            // Adds the empty FileUpload1 part with the filename "\"\"", which the pages expect in
            // every such form.
            content.Add(new ByteArrayContent(new byte[0]), "FileUpload1", "\"\"");
            return c.Post(url, content);
        }

        /// <summary>
        /// Posts one file under the field "Filedata" and returns the trimmed answer, either a
        /// stored path or a status code.
        /// </summary>
        private static string Upload(SiteClient c, string url, string name, byte[] data)
        {
            var content = new MultipartFormDataContent();
            content.Add(new ByteArrayContent(data), "Filedata", name);
            return c.Post(url, content).Trim();
        }

        [Fact]
        public void Courseware_AddedThroughTheForm_IsListed_EditRenames_EmptyNameRefused()
        {
            var c = site.NewClient(); c.LoginAdmin();
            // The third argument "" keeps this a public course; 602 passes a fourth "1" for one
            // that is not public.
            string id = LearnPagesTests.NewCourse(c, "Safety Basics", Video, "");
            Assert.Contains("Safety Basics", c.Get("/Training/Courseware/Courseware_Form.aspx?CoursewareKey=" + id));

            // With CoursewareKey set, this edits the existing course rather than adding one. "on"
            // is the checked value of the recommended checkbox.
            string r = PostBackMultipart(c, "/Training/Courseware/Courseware_Form.aspx?CoursewareKey=" + id, "Save", new Dictionary<string, string> { { "Courseware_CsName", "Safety Advanced" }, { "Courseware_SumDate", "45" },
                { "Courseware_Price", "88" }, { "Courseware_recommended", "on" } });
            Assert.Contains("操作成功", r);
            // The old name must disappear, so the edit updated the row instead of adding a new
            // one.
            string list = c.Get("/Training/Courseware/CS_List.aspx");
            Assert.Contains("<td>Safety Advanced</td>", list);
            Assert.DoesNotContain("<td>Safety Basics</td>", list);
            // 推荐的课程带价格出现在商城首页 (和 H5 首页) 的推荐列表
            Assert.Matches("\"Courseware_CsName\":\"Safety Advanced\"[^}]*\"Courseware_Price\":88", c.Get("/APPH5/API/Home.ashx?action=homelist"));

            // Without CoursewareKey this is a new course, and an empty name must fail.
            r = PostBackMultipart(c, "/Training/Courseware/Courseware_Form.aspx", "Save", new Dictionary<string, string> { { "Courseware_CsName", "" }, { "Courseware_SumDate", "10" } });
            Assert.Contains("操作失败", r);

            // 课件分类列表选一行点 "删除": 脚本把分类编号交给 CoursewareType_List_Del.ashx, 下级分类一起删掉 (答删除的条数)
            string old = LearnPagesTests.NewType(c, "Old Type");
            // Adds a child type under the new type, so deleting the parent has two rows to remove.
            c.PostBack("/Training/Courseware/CoursewareType_Form.aspx", "Save", new Dictionary<string, string> { { "CoursewareType_CtName", "Old Child" }, { "CoursewareType_ParentId", old }, { "CoursewareType_SortCode", "1" } });
            string types = c.Get("/Training/Courseware/CoursewareType_List.aspx");
            Assert.Contains("/Training/Courseware/CoursewareType_List_Del.ashx", types);
            Assert.Contains("Old Child", types);
            // Posting the parent id answers "2": the parent and its one child.
            Assert.Equal("2", c.Post("/Training/Courseware/CoursewareType_List_Del.ashx", new Dictionary<string, string> { { "key", old } }).Trim());
            types = c.Get("/Training/Courseware/CoursewareType_List.aspx");
            // A type outside the deleted branch must still be listed.
            Assert.Contains("Type Safety Basics", types);
            Assert.DoesNotContain("Old Type", types);
            Assert.DoesNotContain("Old Child", types);
        }

        [Fact]
        public void SharedFile_UploadedToACourse_IsListedAndGrouped_BadExtensionRefused()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string id = LearnPagesTests.NewCourse(c, "Shared Course", Video, "");
            // 课件列表的 "附件" 按钮 -> 该课件的附件页 -> "上传附件" -> 上传页的脚本: 文件交给 UpLoadShares.ashx, 再由 CoursewareShares_Add.ashx 记在该课件下
            string shares = "/Training/Courseware/CS_SharesList.aspx?CoursewareKey=" + id;
            // The course's attachment page links to the upload page with the same CoursewareKey.
            Assert.Contains("href=\"/Training/Courseware/CS_AddShares.aspx?CoursewareKey=" + id + "\">上传附件</a>", c.Get(shares));
            Assert.Contains("/Training/Courseware/CoursewareShares_Add.ashx?", c.Get("/Training/Courseware/CS_AddShares.aspx?CoursewareKey=" + id));
            // Without ?key= the handler stores the file and answers its path; see 555 for the
            // keyed form.
            string path = Upload(c, "/Training/Courseware/UpLoadShares.ashx", "handout.txt", Encoding.UTF8.GetBytes("read me"));
            Assert.StartsWith("/Resources/SharesFiles/", path);
            // The record is saved from query-string fields; FileSize 7 is the byte length of "read
            // me" in UTF-8. The answer is "true".
            Assert.Equal("true", c.Get("/Training/Courseware/CoursewareShares_Add.ashx?Shares_SaId=" + Guid.NewGuid() + "&DeleteMark=1&Shares_SaDownloadCount=0&Shares_SaCsId=" + id
                + "&Shares_SaMemberId=admin&Shares_FileName=handout&Shares_FilePostfix=.txt&Shares_FileSize=7&Shares_FilePath=" + Uri.EscapeDataString(path) + "&Shares_SaDiscription=").Trim());
            // An .exe must be refused with "-3".
            Assert.Equal("-3", Upload(c, "/Training/Courseware/UpLoadShares.ashx", "virus.exe", new byte[] { 1, 2 }));
            string list = c.Get(shares);
            Assert.Contains(">handout</a>", list);
            Assert.Contains("<td>Shared Course</td>", list);
            // 菜单 "课件共享" = 按课件汇总, 选一行的 "附件" 按钮打开该课件的附件页
            string group = c.Get("/Training/Courseware/CS_SharesGroup.aspx");
            // The summary row shows the course and its attachment count of 1.
            Assert.Contains("value=\"" + id + "\" name=\"checkbox\" /></td><td>Shared Course</td><td>1</td>", group);
            Assert.Contains("/Training/Courseware/CS_SharesList.aspx?CoursewareKey=", group);
        }

        [Fact]
        public void OfficeDocument_OpenedFromTheCourseFiles_IsConvertedAndShownAsPdf_MissingFileReported()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string id = LearnPagesTests.NewCourse(c, "Office Course", Video, "");
            // With ?key= the upload is attached to the course directly and answers "1" instead of
            // a path. The bytes are RTF text saved under a .doc name.
            Assert.Equal("1", Upload(c, "/Training/Courseware/UpLoadShares.ashx?key=" + id, "plan.doc", Encoding.ASCII.GetBytes("{\\rtf1\\ansi Preview me}")));
            // The preview link carries an uppercase-hex p value and the course key; an empty match
            // means no preview link.
            string link = Regex.Match(c.Get("/Training/Learn/Learn_SharesList.aspx?Key=" + id), "href='(/Training/Courseware/Office/OfficeShow.aspx\\?p=[0-9A-F]+&key=" + id + ")'").Groups[1].Value;
            Assert.NotEqual("", link);
            // 预览页的脚本把文件路径交给 GetOffice.ashx, 答 go 后显示生成的 PDF
            string show = c.Get(link);
            // The preview page's script holds the file path it sends to GetOffice.ashx.
            string path = Regex.Match(show, "GetOffice.ashx', \\{ p: '([^']+)' \\}").Groups[1].Value;
            Assert.StartsWith("/Resources/SharesFiles/", path);
            // "go" is the answer once conversion succeeds. The PDF address in the page's "var pdf"
            // must then serve a body starting with the "%PDF" header.
            Assert.Equal("go", c.Post("/Training/Courseware/Office/GetOffice.ashx", new Dictionary<string, string> { { "p", path } }).Trim());
            Assert.StartsWith("%PDF", c.Get(Regex.Match(show, "var pdf = '([^']+)'").Groups[1].Value));
            // A path with no file gives the not-found message instead of "go".
            Assert.Equal("找不到指定文件！", c.Post("/Training/Courseware/Office/GetOffice.ashx", new Dictionary<string, string> { { "p", "/Resources/none.doc" } }).Trim());
        }

        [Fact]
        public void Learning_RecordsTimeProgressInteractionsAndNotes()
        {
            var c = site.NewClient(); c.LoginAdmin();
            string id = LearnPagesTests.NewCourse(c, "Learn Course", Video, "");
            // The chapter list links each part by a 36-character lowercase GUID, next to its title
            // "intro".
            string chapters = c.Get("/Training/Learn/Learn_CustomGet.ashx?Code=Chapter&Key=" + id);
            string part = Regex.Match(chapters, "'([0-9a-f-]{36})'\\)\">intro<").Groups[1].Value;
            Assert.NotEqual("", part);

            // Records learning time 600. The progress block then reads 10 of 30, and the schedule
            // list shows 10/30 = 33.3% as 33%.
            c.Get("/Training/Learn/Interacts.ashx?t=1&time=600&Key=" + id);
            Assert.Contains("<span id=\"jindu_num\">10</span>/<span id=\"jindu_count\">30</span>", c.Get("/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=" + id));
            Assert.Contains("<td>Learn Course</td><td>10</td><td>33%</td>", c.Get("/Training/Learn/Schedule_List.aspx")); // 学习进度 "10,30" 以百分比显示

            // 学习页: 笔记框和这一节的互动; 脚本 (learn.js) 记下播放到的时间, 存取笔记
            string pc = c.Get("/Training/Learn/LearnPC.aspx?key=" + id);
            Assert.Contains("<ul id=\"notesMain\"></ul>", pc);
            Assert.Contains("/Training/Learn/Learn_Interacts.aspx?Key=", pc);
            // The saved playback position is read back unchanged.
            c.Get("/Training/Learn/CSStuTime.ashx?key=" + id + "&action=set&time=125");
            Assert.Equal("125", c.Get("/Training/Learn/CSStuTime.ashx?key=" + id + "&action=get").Trim());

            Assert.Contains("ChartText", c.Get("/Training/Learn/Learn_Interacts.aspx?Key=" + id + "&pid=" + part));
            // The answer ends with "ok" and may carry a prefix, as in the "1ok" at 620.
            Assert.EndsWith("ok", c.Get("/Training/Learn/Interacts.ashx?Key=" + id + "&pid=" + part + "&Time=0&ChartText=question+one").Trim());
            Assert.Contains("question one", c.Get("/Training/Learn/GetInteracts.ashx?action=Interacts&key=" + id + "&pid=" + part));
            Assert.Equal("ok", c.Get("/Training/Learn/notes.ashx?action=save&Key=" + id + "&pid=" + part + "&Time=7&Text=remember+this").Trim());
            // The note's id is the li element's id in the list for this part.
            string note = Regex.Match(c.Get("/Training/Learn/notes.ashx?action=getnotes&pid=" + part), "<li id='([^']+)'[^>]*>.*remember this").Groups[1].Value;
            Assert.Equal("no", site.NewClient().Get("/Training/Learn/notes.ashx?action=del&Key=" + note).Trim()); // 别人删不了
            // The owner's delete answers "ok" where the other client got "no".
            Assert.Equal("ok", c.Get("/Training/Learn/notes.ashx?action=del&Key=" + note).Trim());

            // 文档课的学习页 (Learn_FenWen): 脚本经 Learn_FilesInteracts.ashx 发表 (action=0) 和读取 (action=1) 这门课的互动; 空的不收 (4)
            Assert.Contains("/Training/Learn/Learn_FilesInteracts.ashx?action=", c.Get("/Training/Learn/Learn_FenWen.aspx?key=" + id));
            // Posting an interaction on the document lesson answers code 0 and can then be read
            // back with action=1.
            Assert.Contains("\"code\":0", c.Get("/Training/Learn/Learn_FilesInteracts.ashx?action=0&key=" + id + "&ct=" + Uri.EscapeDataString("讲义很好")));
            Assert.Contains("讲义很好", c.Get("/Training/Learn/Learn_FilesInteracts.ashx?action=1&key=" + id));
            Assert.Equal("{\"code\":4}", c.Get("/Training/Learn/Learn_FilesInteracts.ashx?action=0&key=" + id + "&ct=").Trim());

            // 非公开课的学习页 (Learn_Custom): 没登录只见提示, 没有出错信息
            string closed = LearnPagesTests.NewCourse(c, "Members Course", Video, "", "1");
            // The whole body must be just this notice, with no error page.
            Assert.Equal("<center>您还没有登录或登录已超时<br /><a href='/'>返回首页</a></center>", site.NewClient().Get("/Training/Learn/Learn_Custom.aspx?key=" + closed).Trim());
        }

        [Fact]
        public void LearnSetting_SwitchedOnTheForm_ShowsInTheList_AndHoldsInteractionsForReview()
        {
            var c = site.NewClient(); c.LoginAdmin();
            const string review = "2D3A59D3-DA7C-65F2-2AFA-59E020238CC5"; // 学习互动需审核
            string id = LearnPagesTests.NewCourse(c, "Review Course", Video, "");
            // 设置列表选一行, "编辑" 按钮打开它的表单
            string settings = c.Get("/Training/LearnToSet/LearnToSet_List.aspx");
            // The setting's row is found by its checkbox value, which is the key above.
            Assert.Contains("value=\"" + review + "\" name=\"checkbox\"", settings);
            Assert.Contains("/Training/LearnToSet/LearnToSet_Form.aspx?Key=", settings);
            // Set_IsOpen "0" shows as "开启" in the list and "1" as "关闭"; this call turns holding
            // on.
            Assert.Contains("操作成功", c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=" + review, "Save", new Dictionary<string, string> { { "Set_IsOpen", "0" } }));
            // The finally block turns the setting back off even if an assertion fails, so later
            // tests see interactions shown at once.
            try
            {
                Assert.Contains("<td>学习互动需审核</td><td>学习互动需审核</td><td>开启</td>", c.Get("/Training/LearnToSet/LearnToSet_List.aspx"));
                // A held interaction answers "1ok", and the read-back for that part stays empty.
                Assert.Equal("1ok", c.Get("/Training/Learn/Interacts.ashx?Time=3&Text=held+back&pid=p1&Key=" + id).Trim());
                Assert.Equal("", c.Get("/Training/Learn/Interacts.ashx?Time=3&pid=p1&Key=" + id).Trim());
                // 互动审核列表的 "审核" 按钮: 打勾的主键交给 Coursware_ToExamin.ashx (action=Interacts); 审核后学员看得到
                string held = Regex.Match(c.Get("/Training/LearnToSet/InteractsSet_List.aspx"), "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>Review Course</td><td>held back</td>").Groups[1].Value;
                Assert.NotEqual("", held);
                // Approving by key with action=Interacts answers "1". The interaction is then
                // readable, and the held list is empty.
                Assert.Equal("1", c.Post("/Training/LearnToSet/Coursware_ToExamin.ashx", new Dictionary<string, string> { { "key", held }, { "action", "Interacts" } }));
                Assert.Contains("held back", c.Get("/Training/Learn/Interacts.ashx?Time=3&pid=p1&Key=" + id));
                Assert.Contains("暂无数据", c.Get("/Training/LearnToSet/InteractsSet_List.aspx"));
            }
            finally
            {
                c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=" + review, "Save", new Dictionary<string, string> { { "Set_IsOpen", "1" } });
            }
            Assert.Contains("<td>学习互动需审核</td><td>学习互动需审核</td><td>关闭</td>", c.Get("/Training/LearnToSet/LearnToSet_List.aspx"));
        }

        [Fact]
        public void HeldCourseSelectionAndEvaluation_ShowOnceApprovedInTheirLists()
        {
            var c = site.NewClient(); c.LoginAdmin();
            const string order = "1b9a5577-b7a4-e2cb-e06e-fb49779e25fe", eval = "8208995D-D079-CF9E-C1D7-A5E5C3165240"; // 下单设置, 课程评价需审核
            // The fourth argument "1" makes a course that is not public, so a learner needs an
            // approved selection to study it.
            string id = LearnPagesTests.NewCourse(c, "Closed Course", Video, "", "1");
            var m = site.NewMember("selectuser", "选课学员");
            // Turns on holding for both orders and reviews; the finally block turns both back off.
            foreach (string set in new[] { order, eval })
                c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=" + set, "Save", new Dictionary<string, string> { { "Set_IsOpen", "0" } });
            try
            {
                // 选课 (AddOrder.ashx status=1) 待审核: 课件审核列表有它, 审核后学员能学这门非公开课
                Assert.Equal("3", m.Post("/Mall/Order/AddOrder.ashx", new Dictionary<string, string> { { "status", "1" }, { "csid", id }, { "money", "0" } }).Trim());
                Assert.Contains("您还没有购买该课程", m.Get("/Training/Learn/LearnPC.aspx?key=" + id));
                // Escaped because the member name cell contains parentheses.
                string row = Regex.Escape("name=\"checkbox\" /></td><td>Closed Course</td><td>选课学员(selectuser)</td>");
                string held = Regex.Match(c.Get("/Training/LearnToSet/Courseware_ToExamineList.aspx"), "value=\"([^\"]+)\" " + row + "<td>[^<]*</td><td>待审核</td>").Groups[1].Value;
                Assert.NotEqual("", held);
                // The approval request without a session is ignored, so the next assertion still
                // finds the row waiting.
                site.NewClient().Post("/Training/LearnToSet/Coursware_ToExamin.ashx", new Dictionary<string, string> { { "key", held } }); // 没登录: 不审核
                Assert.Matches(row + "<td>[^<]*</td><td>待审核</td>", c.Get("/Training/LearnToSet/Courseware_ToExamineList.aspx"));
                Assert.Equal("1", c.Post("/Training/LearnToSet/Coursware_ToExamin.ashx", new Dictionary<string, string> { { "key", held } }));
                Assert.Matches(row + "<td>[^<]*</td><td>已审核</td>", c.Get("/Training/LearnToSet/Courseware_ToExamineList.aspx"));
                string pc = m.Get("/Training/Learn/LearnPC.aspx?key=" + id);
                Assert.Contains("<h1 id=\"csname\">Closed Course</h1>", pc);
                Assert.DoesNotContain("您还没有购买该课程", pc);

                // 评价 (Mall/Evaluation.ashx) 待审核: 评价审核列表有它 (action=Eval), 审核后列在课程的评价里
                Assert.Equal("3", m.Post("/Mall/Evaluation.ashx", new Dictionary<string, string> { { "status", "1" }, { "Evaluation_TCID", id }, { "Evaluation_TCName", "" }, { "Evaluation_Star", "5" }, { "Evaluation_Content", "Worth it" } }).Trim());
                // sqlwhere has the " and column = 'text'" shape that StringStatic.IsPlainWhere
                // accepts.
                var evals = new Dictionary<string, string> { { "status", "2" }, { "sqlwhere", "and Evaluation_TCID='" + id + "'" }, { "PageIndex", "1" }, { "PageSize", "10" }, { "orderfile", "Evaluation_Date" }, { "ordertype", "desc" } };
                // Before approval the listing is empty, with Rows as the JSON string "[]".
                Assert.Equal("{\"Total\":0,\"Rows\":\"[]\"}", m.Post("/Mall/Evaluation.ashx", evals).Trim());
                held = Regex.Match(c.Get("/Training/LearnToSet/EvaluationSet_List.aspx"), "value=\"([^\"]+)\" name=\"checkbox\" /></td><td></td><td>5</td><td>Worth it</td>").Groups[1].Value;
                Assert.NotEqual("", held);
                // With action=Eval the same approval handler releases the review, which then
                // appears in the course's listing.
                Assert.Equal("1", c.Post("/Training/LearnToSet/Coursware_ToExamin.ashx", new Dictionary<string, string> { { "key", held }, { "action", "Eval" } }));
                Assert.Contains("Worth it", m.Post("/Mall/Evaluation.ashx", evals));
            }
            finally
            {
                foreach (string set in new[] { order, eval })
                    c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=" + set, "Save", new Dictionary<string, string> { { "Set_IsOpen", "1" } });
            }
        }

        [Fact]
        public void Resource_AddedOnTheForm_IsListedAndServedByType_EditKeepsTheTypeName()
        {
            var c = site.NewClient(); c.LoginAdmin();
            // Two types are created, so the edit below can move the resource from one to the
            // other.
            string manuals = LearnPagesTests.NewType(c, "Manuals"), forms = LearnPagesTests.NewType(c, "Forms");
            string r = c.PostBack("/Training/ResourceLibrary/ResourceLibrary_Form.aspx", "Save", new Dictionary<string, string> {
                { "Resource_Name", "Handbook" }, { "Resource_Url", "/Resources/SharesFiles/handbook.pdf" }, { "Resource_TypeID", manuals }, { "Resource_TypeName", "Manuals" },
                { "Resource_Code", "1" }, { "Resource_IsShow", "1" }, { "Resource_Dis", "staff handbook" } });
            Assert.Contains("操作成功", r);
            // The list shows name, type name and "pdf" for a URL ending in .pdf; the checkbox
            // value is the row key used below.
            Match row = Regex.Match(c.Get("/Training/ResourceLibrary/ResourceLibrary_List.aspx"), "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>Handbook</td><td>Manuals</td><td>pdf</td>");
            Assert.True(row.Success);
            // CodeType=1 matches the saved Resource_Code "1"; CodeType=2 must return "[]".
            string json = c.Get("/Training/ResourceLibrary/ResourceLibrary_Get.ashx?action=GetAllByResource_TypeID&CodeType=1&TypeKey=" + manuals);
            Assert.Contains("\"Resource_Name\":\"Handbook\"", json);
            Assert.Equal("[]", c.Get("/Training/ResourceLibrary/ResourceLibrary_Get.ashx?action=GetAllByResource_TypeID&CodeType=2&TypeKey=" + manuals).Trim());

            // 列表选一行, "编辑" 按钮打开 ResourceLibraryEdit.aspx?key=; 编辑页换分类: 列表显示新分类的名称
            Assert.Contains("/Training/ResourceLibrary/ResourceLibraryEdit.aspx?key=", c.Get("/Training/ResourceLibrary/ResourceLibrary_List.aspx"));
            // Only Resource_TypeID is changed. The list then shows the new type's name although
            // Resource_TypeName was not posted.
            Assert.Contains("操作成功", PostBackMultipart(c, "/Training/ResourceLibrary/ResourceLibraryEdit.aspx?key=" + row.Groups[1].Value, "Save", new Dictionary<string, string> { { "Resource_TypeID", forms } }));
            string lib = c.Get("/Training/ResourceLibrary/ResourceLibrary_List.aspx");
            Assert.Contains("<td>Handbook</td><td>Forms</td><td>pdf</td>", lib);

            // "删除": 勾选行的主键 (编号`文件地址) 交给 ResourceLibrary_Delete.ashx, 答删除的条数
            Assert.Contains("/Training/ResourceLibrary/ResourceLibrary_Delete.ashx", lib);
            // The row key is "id`file URL", and it is sent unchanged as the delete key.
            Assert.EndsWith("`/Resources/SharesFiles/handbook.pdf", row.Groups[1].Value);
            // Without a session nothing is deleted, and the resource stays listed.
            site.NewClient().Post("/Training/ResourceLibrary/ResourceLibrary_Delete.ashx", new Dictionary<string, string> { { "key", row.Groups[1].Value } }); // 没登录: 不删
            Assert.Contains("<td>Handbook</td>", c.Get("/Training/ResourceLibrary/ResourceLibrary_List.aspx"));
            // The admin's delete answers the row count "1", and the list is then empty.
            Assert.Equal("1", c.Post("/Training/ResourceLibrary/ResourceLibrary_Delete.ashx", new Dictionary<string, string> { { "key", row.Groups[1].Value } }).Trim());
            Assert.Contains("暂无数据", c.Get("/Training/ResourceLibrary/ResourceLibrary_List.aspx"));
        }
    }
}
