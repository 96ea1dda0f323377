/*
 * Covers the less common exam entry points through an admin client: answer sheets graded from a
 * card reader, offline score import, Word question import, the login log and competition sign-up.
 * Papers come from ExamTakingTests.NewPaper, so each paper has two 50-point single-choice
 * questions with answers B and D, and the expected scores below are derived from that. The Xlsx
 * helper builds the spreadsheets that are uploaded. Ids such as plan, paper and competition keys
 * are scraped from list pages and passed on to the requests that follow.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>考试的其他入口: 读卡机与成绩导入、Word 导入试题、登录日志统计、竞赛报名</summary>
    [Collection("Site")]
    public class ExamMoreTests
    {
        private readonly SiteFixture site;
        public ExamMoreTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Builds an in-memory .xlsx with one sheet named Sheet1; each inner array becomes one row
        /// of string cells starting at column 0, and the first array is used as the header row.
        /// Each row is looped over by its own length, so rows may differ in width. Returns the
        /// bytes written to the MemoryStream.
        /// </summary>
        private static byte[] Xlsx(params string[][] rows)
        {
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++) { var row = sheet.CreateRow(r); for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]); }
            var ms = new System.IO.MemoryStream();
            book.Write(ms);
            return ms.ToArray();
        }

        [Fact]
        public void CardReaderGradesAnswerSheetsAndScoreImportRecordsOfflineScores()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string paper = ExamTakingTests.NewPaper(admin);
            // Assigns the paper to the headquarters department through a plan; the "0|" prefix in
            // checkbox_cs pairs with the index in the checkbox_name_0 key.
            admin.PostBack("/Training/ExamPlan/ExamPlan_Form.aspx", null, new Dictionary<string, string> {
                { "ExamPlan_Name", "Card plan" }, { "ExamPlan_State", "1" }, { "users", "00000000-0000-0000-0000-0000000000a1|所属部门|总部" },
                { "checkbox_cs", "0|" + paper }, { "checkbox_name_0", "新建试卷" } });
            // The plan id is the second argument of the getExamList call whose first argument is
            // this paper's id.
            string plan = Regex.Match(admin.Get("/Training/ExamPlan/MyExamPlan_List.aspx"), "getExamList\\('" + paper + "','([^']+)'\\)").Groups[1].Value;

            // 读卡机 (菜单 "读卡导入"): 选计划 (回发列出其试卷), 再上传答题卡 (考号=学员编号, t1.. 各题答案): 第一题对, 第二题错
            const string card = "/Training/Exam/ImportCardReader.aspx";
            // Posting back with Plan_Name as the event target makes the page fill the paper
            // dropdown for that plan; the hidden fields of that response are reused for the
            // upload.
            string chosen = admin.PostBack(card, "Plan_Name", new Dictionary<string, string> { { "Plan_Name", plan } });
            Assert.Contains("<option value=\"" + paper + "\">新建试卷</option>", chosen);
            var fields = SiteClient.HiddenFields(chosen);
            // Removing __EVENTTARGET keeps the dropdown's earlier event target from being sent
            // again with the Save post.
            fields["Plan_Name"] = plan; fields["Exam_Name"] = paper; fields.Remove("__EVENTTARGET");
            // The 考号 column holds the student account; t1=B matches the first answer and t2=C
            // misses D, so one of two questions is right.
            Assert.Contains("操作成功", MultipartPostBack.Send(admin, card, "Save", fields, "file", "card.xlsx",
                Xlsx(new[] { "考号", "t1", "t2" }, new[] { "admin", "B", "C" })));

            // One of two 50-point questions right gives 50 and an accuracy of 50%, which is the
            // value the tooltip and the cell text show.
            const string row = "<td>Card plan</td><td><lable class='examname' onMouseOver='mouover(this)' onMouseOut='mouout(this)' data='当前正确率：50%'>新建试卷--50</lable>";
            Assert.Contains(row, admin.Get("/Training/DataStatistics/DataList.aspx?key=" + plan));
            // 导出: 回发后页面脚本把表格 (#table1) 提交给 WindowsExport.ashx, 下载为 Excel
            string exported = admin.PostBack("/Training/DataStatistics/DataList.aspx?key=" + plan, "daochu", new Dictionary<string, string> {
                { "Uname", "" }, { "txtProvince", "选项省" }, { "txtCity", "选项市" }, { "txtArea", "选项区" } });
            Assert.Contains("/RMBase/SysWindows/WindowsExport.ashx", exported);
            // The table1 body is cut out with a non-greedy Singleline regex and rewrapped in a
            // bordered table, the HTML the export handler receives in ExportHTML.
            string table = "<table border=1>" + Regex.Match(exported, "<table id=\"table1\" class=\"grid\">(.*?)</table>", RegexOptions.Singleline).Groups[1].Value + "</table>";
            var xls = admin.Http.PostAsync("/RMBase/SysWindows/WindowsExport.ashx", new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> {
                { "ExportType", "not" }, { "ExportHTML", table }, { "TableName", "result" } })).Result;
            Assert.Equal("application/ms-excel", xls.Content.Headers.ContentType.MediaType);
            // The body is decoded as UTF-8 and must still contain the same row, so the export
            // keeps the table markup rather than converting it.
            Assert.Contains(row, Encoding.UTF8.GetString(xls.Content.ReadAsByteArrayAsync().Result));

            // 成绩导入: 试卷列表里另一份试卷的 "成绩导入" 链接 (带试卷编号和及格分), 导入线下成绩
            string other = ExamTakingTests.NewPaper(admin);
            // The page writes the link with &amp;, so HtmlDecode is needed to get a usable URL
            // that carries ExamKey and passmark.
            string import = System.Net.WebUtility.HtmlDecode(Regex.Match(admin.Get("/Training/TrainingTest/ExaminationPaper_List.aspx"),
                "href=\"(/Training/Exam/CorrectExam_Import.aspx\\?ExamKey=" + other + "&amp;passmark=\\d+)\">成绩导入</a>").Groups[1].Value);
            Assert.NotEqual("", import);
            // With a null event target the file upload itself is the request; the header names are
            // the columns the import reads, and the single data row records 73 out of 100 for the
            // admin account.
            MultipartPostBack.Send(admin, import, null, new Dictionary<string, string>(), "FileUpload1", "scores.xlsx",
                Xlsx(new[] { "登录账户", "学员姓名", "成绩", "总分", "考试计划名称", "备注" }, new[] { "admin", "系统管理员", "73", "100", "Card plan", "offline" }));
            // The imported score appears on the corrected-exam list under the paper's name with a
            // pass status.
            Assert.Contains("<td>系统管理员</td><td>新建试卷</td><td>73</td><td>通过</td>", admin.Get("/Training/Exam/CorrectExam_List.aspx"));
        }

        [Fact]
        public void WordImport_ConvertsTheDocumentAndStagesItsQuestions()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            // Word 能打开的 RTF 文档: 一段 [单选题]...[单选题END]
            var rtf = new StringBuilder("{\\rtf1\\ansi ");
            // A single-choice block in the import format: question, options, answer and score
            // between the [单选题] and [单选题END] markers.
            foreach (string line in new[] { "[单选题]", "1、Word capital of Italy?", "A、Paris", "B、Rome", "答案：B", "分值：10", "[单选题END]" })
            {
                foreach (char ch in line) rtf.Append(ch < 128 ? ch.ToString() : "\\u" + (int)ch + "?");
                rtf.Append("\\par\n");
            }
            var upload = new System.Net.Http.MultipartFormDataContent();
            // MultipartFormDataContent puts quotes around the boundary in the Content-Type header;
            // trimming them sends the bare boundary.
            foreach (var p in upload.Headers.ContentType.Parameters) if (p.Name == "boundary") p.Value = p.Value.Trim('"');
            // After escaping, the RTF is pure ASCII. It is sent in the field "fillName" with a
            // .doc file name.
            upload.Add(new System.Net.Http.ByteArrayContent(Encoding.ASCII.GetBytes(rtf.Append("}").ToString())), "fillName", "questions.doc");
            // The upload reply is comma-separated, and its first part is the stored path that the
            // converter is given.
            string path = admin.Post("/Member/UploadFile.ashx", upload).Split(',')[0];
            // The anonymous client from NewClient has not logged in, so its reply must lack
            // SuccessList.
            Assert.DoesNotContain("SuccessList", site.NewClient().Post("/Training/ExamImportWord/ExamImportWordSever_.ashx", new Dictionary<string, string> { { "PathArray", path + "|questions.doc" } })); // 没登录
            string converted = admin.Post("/Training/ExamImportWord/ExamImportWordSever_.ashx", new Dictionary<string, string> { { "PathArray", path + "|questions.doc" } });
            // SuccessList holds exactly one entry, the location of the converted output, with
            // slashes escaped as \/ in the JSON.
            string dir = Regex.Match(converted, "\"SuccessList\":\\[\"([^\"]+)\"\\]").Groups[1].Value;
            Assert.NotEqual("", dir);

            // The JSON escaping is undone before the path is URL-encoded into the json parameter.
            string review = admin.Get("/Training/ExamImportWord/ExamImportWord_List.aspx?json=" + Uri.EscapeDataString(dir.Replace("\\/", "/")));
            // The review page puts the block's lines, without the markers, into a textarea named
            // danxuan.
            Assert.Matches("<textarea[^>]*name='danxuan'[^>]*>\\s*1、Word capital of Italy\\?\\s+A、Paris\\s+B、Rome\\s+答案：B\\s+分值：10\\s*</textarea>", review);

            // 页面把该段拆成试题 (同 AddQuestions 的格式) 保存: 进入待确认的导入试题
            const string q = "[{\"Id\":\"\",\"Type\":\"单选题\",\"Score\":\"10\",\"Dis\":\"\",\"Title\":[\"Word capital of Italy?\"],\"Answer\":[\"B\"],\"Option\":[\"Paris\",\"Rome\"]}]";
            // Only after this save does the question show up in the staged import list, with title
            // and answer as separate fields.
            Assert.Contains("\"msg\":\"ok\"", admin.Post("/Training/ExamImportWord/ExamImportWordSave.ashx", new Dictionary<string, string> { { "array", q } }));
            Assert.Matches("\"Questions_Title\":\"Word capital of Italy\\?\",\"Questions_Answer\":\"B\"",
                admin.Post("/Training/Exam/GetExamImport_List.ashx", new Dictionary<string, string> { { "action", "Get" } }));
        }

        [Fact]
        public void StudentLoginLog_ListsTodaysSignIns()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string log = admin.Get("/Training/DataStatistics/StudentLoginLog.aspx");
            // The sign-in made by LoginAdmin must appear as a successful login for admin; the two
            // middle cells are not checked.
            Assert.Matches("<td>admin</td><td>系统管理员</td><td>[^<]*</td><td>[^<]*</td><td>登录成功</td>", log);
            // A window of a single day three days ago (start equals end) holds none of this run's
            // sign-ins, so the page must show its empty message.
            string day = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd");
            string none = admin.PostBack("/Training/DataStatistics/StudentLoginLog.aspx", "LinkButton1", new Dictionary<string, string> { { "start", day }, { "end", day } });
            Assert.Contains("暂无数据", none);
            Assert.DoesNotContain("登录成功", none);
        }

        [Fact]
        public void CompetitionSignUp_ShownInSignUpListAndRegistrants()
        {
            var admin = site.NewClient();
            admin.LoginAdmin();
            string paper = ExamTakingTests.NewPaper(admin);
            // Type 1 with a limit of 10, and one user entry given as id|用户|account.
            admin.PostBack("/Training/ExamPlan/ExamCompet_Form.aspx", null, new Dictionary<string, string> {
                { "ExamCompet_Name", "Signup Contest" }, { "ExamCompet_State", "1" }, { "ExamCompet_type", "1" }, { "ExamCompet_MaxUserCount", "10" },
                { "SortIndex", "0" }, { "users", "48f3889c-af8d-401f-ada2-c383031af92d|用户|admin" }, { "checkbox_cs", "0|" + paper }, { "checkbox_name_0", "新建试卷" } });
            // The competition id is the 36-character checkbox value next to the competition name
            // in the list.
            string compet = Regex.Match(admin.Get("/Training/ExamCompet/UserCompet_List.aspx"), "value=\"([0-9a-f-]{36})\" name=\"checkbox\" /></td><td>Signup Contest</td>").Groups[1].Value;
            Assert.NotEqual("", compet);
            // Before signing up, the type=1 query for this competition renders the biaoming
            // sign-up link.
            Assert.Contains("biaoming('" + compet + "')", admin.Get("/Training/ExamCompet/UserCompet_List.aspx?type=1&key=" + compet));

            // 报名表 (竞赛报名信息的字段 + 竞赛编号), 浏览器以 multipart 提交到本页
            string signUp = "/Training/ExamCompet/compet_Form.aspx?key=" + compet;
            string form = admin.Get(signUp);
            Assert.Contains("name=\"ExamCompet_Id\" id=\"ExamCompet_Id\" value=\"" + compet + "\"", form);
            // The phone field is marked required (checkexpession NotNull), so the sign-up below
            // fills it; the email stays empty.
            Assert.Contains("name=\"z_Compet_Phone\" style=\"width:200px\" datacol=\"yes\" err=\"联系电话\" checkexpession=\"NotNull\"", form);
            Assert.Contains("name=\"z_Compet_Email\"", form);
            // The parts are built by hand because each needs a quoted form-data name, and the
            // boundary is unquoted as in the Word upload.
            var fields = new System.Net.Http.MultipartFormDataContent();
            foreach (var p in fields.Headers.ContentType.Parameters) if (p.Name == "boundary") p.Value = p.Value.Trim('"');
            foreach (var f in new Dictionary<string, string> { { "z_Compet_Phone", "13900001234" }, { "z_Compet_Email", "" }, { "ExamCompet_Id", compet } })
            {
                var part = new System.Net.Http.ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(f.Value));
                part.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"" + f.Key + "\"" };
                fields.Add(part);
            }
            Assert.Contains(">0</a>", admin.Post(signUp, fields));
            // After the sign-up, type=1 returns only the status text 已报名 and type=2 returns the
            // registrant count, 1.
            Assert.Equal("已报名", admin.Get("/Training/ExamCompet/UserCompet_List.aspx?type=1&key=" + compet).Trim());
            Assert.Equal("1", admin.Get("/Training/ExamCompet/UserCompet_List.aspx?type=2&key=" + compet).Trim());
            Assert.Contains("<td>Signup Contest</td><td>admin</td><td>系统管理员</td>", admin.Get("/Training/ExamCompet/User_List.aspx"));
        }
    }
}
