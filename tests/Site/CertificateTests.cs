/*
 * Walks the certificate pages as an administrator. It checks that a type name containing '?' is
 * rejected, then saves a type and a certificate and uploads an in-memory .xls of holders; of the
 * two rows, only the login that exists is expected to be imported. It then pages through the
 * holder list until admin's certificate appears, adds an offline person with a chosen sex option,
 * and checks that a login-name search returns only matching people. Finally it follows the
 * holder's own query link to the certificate detail page, which must show the number from the
 * import rather than the certificate's own number.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>证书: 证书类型, 证书, 证书列表, 从 Excel 导入持证人 (只导入系统里有的用户), 线下人员</summary>
    [Collection("Site")]
    public class CertificateTests
    {
        private readonly SiteFixture site;
        public CertificateTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void Certificate_IsIssuedAndHoldersImported()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // A '?' in the name must produce the validation message instead of a save.
            Assert.Contains("分类名称不能包含", c.PostBack("/Training/Certificate/CertificateTypeForm.aspx", "Save", new Dictionary<string, string> { { "CertificateType_Name", "安全?类" } }));
            Assert.Contains("操作成功", c.PostBack("/Training/Certificate/CertificateTypeForm.aspx", "Save", new Dictionary<string, string> { { "CertificateType_Name", "特种作业" } }));
            // The new type's id comes from the hidden cell after its name. The NotEqual check
            // stops the test here if the pattern finds nothing.
            string typeId = Regex.Match(c.Get("/Training/Certificate/CertificateTypeList.aspx"), "特种作业</span></td><td style='display:none'>([^<]+)<").Groups[1].Value;
            Assert.NotEqual("", typeId);

            Assert.Contains("操作成功", c.PostBack("/Training/Certificate/CertificateForm.aspx", "Save", new Dictionary<string, string> {
                { "Certificate_Name", "电工证" }, { "Certificate_TypeId", typeId }, { "Certificate_Number", "DG-001" }, { "Certificate_Orgran", "培训中心" },
                { "Certificate_StartDate", "2024-01-01" }, { "Certificate_EndDate", "2030-01-01" } }));
            string list = c.Get("/Training/Certificate/Certificate_List.aspx?tId=" + typeId);
            // The filtered list shows name, type name and number in that order.
            Assert.Contains("<td>电工证</td><td>特种作业</td><td>DG-001</td>", list);
            // The import form is keyed by the certificate's id, taken from its link.
            string key = Regex.Match(list, "ImportUserForm.aspx\\?key=([^\"]+)\"").Groups[1].Value;

            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            // The first row is a header, so the sheet has 2 data rows. Only "admin" is an existing
            // login, which gives the expected "共 2 条,成功导入 1 条". The "nobody" row also has an empty
            // issue date.
            string[][] rows = { new[] { "登录名", "姓名", "证书编号", "颁发日期" }, new[] { "admin", "系统管理员", "DG-777", "2024-05-01" }, new[] { "nobody", "无此人", "DG-778", "" } };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                // Every cell, the date included, is written as a string.
                for (int k = 0; k < 4; k++) row.CreateCell(k).SetCellValue(rows[r][k]);
            }
            // HSSFWorkbook writes the binary .xls format. ToArray returns the whole buffer
            // whatever the stream position is after Write.
            var xls = new MemoryStream();
            book.Write(xls);
            // The workbook is posted as the multipart file field "file" named holders.xls, with
            // "Save" as the postback target.
            string imported = MultipartPostBack.Send(c, "/Training/Certificate/ImportUserForm.aspx?key=" + key, "Save", new Dictionary<string, string>(), "file", "holders.xls", xls.ToArray());
            Assert.Contains("共 2 条,成功导入 1 条", imported);
            // The unfiltered list must now show the certificate row ending with 1.
            Assert.Contains("<td>电工证</td><td>特种作业</td><td>DG-001</td><td></td><td>培训中心</td><td>1</td>", c.Get("/Training/Certificate/Certificate_List.aspx"));
            // 证书人员 (线下证书菜单): 新用户在前, 翻页 (分页控件回发) 找到 admin 的证书
            string holders = c.Get("/Training/Certificate/UnderlineUser_List.aspx");
            // The total page count is parsed from "第 1/N 页". If the pager text is missing,
            // int.Parse("") throws and the test fails here.
            int pages = int.Parse(Regex.Match(holders, "第 1/(\\d+) 页").Groups[1].Value);
            // Pages 2..N are requested by posting the page number as __EVENTARGUMENT to
            // PageControl1. The loop stops at the first page that contains 电工证.
            for (int p = 2; p <= pages && !holders.Contains("电工证"); p++)
                holders = c.PostBack("/Training/Certificate/UnderlineUser_List.aspx", "PageControl1", new Dictionary<string, string> { { "__EVENTARGUMENT", p.ToString() } });
            // [^<]* lets other text share the certificate cell with 电工证.
            Assert.Matches("<td>admin</td><td>系统管理员</td><td></td><td>admin</td><td>[^<]*电工证[^<]*</td><td>系统管理员</td><td></td><td>男士</td>", holders); // admin 的性别为 1 (男)
            // 线下人员表单: 性别选 "0 - 男" 的选项, 列表 (新的在前) 显示 男士
            string offline = c.Get("/Training/Certificate/UnderlineUser_Form.aspx");
            // The option is chosen by its text "0 - 男", and its value (one digit) is posted as-is.
            string man = Regex.Match(offline, "<option value=\"(\\d)\">0 - 男</option>").Groups[1].Value;
            // The certificate dropdown value is its id, found by the option text 电工证.
            string cid = Regex.Match(offline, "<option value=\"([^\"]+)\">电工证</option>").Groups[1].Value;
            Assert.Contains("操作成功", c.PostBack("/Training/Certificate/UnderlineUser_Form.aspx", "Save", new Dictionary<string, string> {
                { "C_loginname", "offline1" }, { "C_name", "线下甲" }, { "C_password", "123456" }, { "C_cid", cid }, { "C_sex", man } }));
            Assert.Contains("<td>offline1</td><td>线下甲</td><td></td><td></td><td>电工证</td><td></td><td></td><td>男士</td>", c.Get("/Training/Certificate/UnderlineUser_List.aspx"));
            // 查询 (登录名): 在线人员也按查询条件找, 不把全部在线人员附在后面
            string found = c.PostBack("/Training/Certificate/UnderlineUser_List.aspx", "LinkButton1", new Dictionary<string, string> { { "Searchwhere", "C_loginname" }, { "txt_Search", "offline1" } });
            Assert.Contains("<td>offline1</td>", found);
            // If online users were appended to the search result, admin would show up here.
            Assert.DoesNotContain("<td>admin</td>", found);
            // The same search must still find online users whose login name matches.
            Assert.Contains("<td>admin</td><td>系统管理员</td>", c.PostBack("/Training/Certificate/UnderlineUser_List.aspx", "LinkButton1", new Dictionary<string, string> { { "Searchwhere", "C_loginname" }, { "txt_Search", "admin" } }));
            // 证书查询 (持证人本人) 链到证书详情
            string holder = Regex.Match(c.Get("/Mall/Query.aspx"), "href='/Training/Certificate/Detail.aspx\\?key=([^']+)' class='detailLink' target='_blank'>电工证<").Groups[1].Value;
            string detail = c.Get("/Training/Certificate/Detail.aspx?key=" + holder);
            Assert.Contains("<td class='tdValue'>电工证</td>", detail);
            Assert.Contains("<td class='tdValue'>系统管理员</td>", detail);
            // The holder's own number DG-777 from the Excel row is shown, not the certificate's
            // DG-001.
            Assert.Contains("<td class='tdValue'>DG-777</td>", detail);
        }
    }
}
