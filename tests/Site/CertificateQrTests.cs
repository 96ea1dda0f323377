/*
 * Drives the site as an administrator to check automatic certification after an exam. It creates a
 * certificate type and a certificate and scrapes their ids from the list pages, then links an exam
 * paper to the certificate by writing a row straight into the database. It then passes that exam
 * with full marks and expects three results: a holder row in the database, a PNG named after the
 * holder id, and a detail page that shows the certificate and embeds that image. Set_IsOpen is set
 * to 0 only around the exam and restored to 1 in a finally block, so the shared site is left as it
 * was even if the exam step fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using SqlServerLite;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>考试通过自动认证证书 (Report.aspx): 发证并生成证书二维码 (ThoughtWorks.QRCode 替身交给 QRCoder)</summary>
    [Collection("Site")]
    public class CertificateQrTests
    {
        /// <summary>
        /// Shared by every test class in the "Site" collection, so rows and settings written here
        /// stay visible to the others.
        /// </summary>
        private readonly SiteFixture site;
        public CertificateQrTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void PassingAnExamWithACertificationRule_IssuesTheCertificateWithAQrImage()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            c.PostBack("/Training/Certificate/CertificateTypeForm.aspx", "Save", new Dictionary<string, string> { { "CertificateType_Name", "二维码类" } });
            // The type id sits in a hidden cell right after the name cell. With no match,
            // Groups[1].Value is "", and the later steps would run against an empty type id.
            string typeId = Regex.Match(c.Get("/Training/Certificate/CertificateTypeList.aspx"), "二维码类</span></td><td style='display:none'>([^<]+)<").Groups[1].Value;
            Assert.Contains("操作成功", c.PostBack("/Training/Certificate/CertificateForm.aspx", "Save", new Dictionary<string, string> {
                { "Certificate_Name", "焊工证" }, { "Certificate_TypeId", typeId }, { "Certificate_Number", "HG-001" }, { "Certificate_Orgran", "培训中心" },
                { "Certificate_StartDate", "2024-01-01" }, { "Certificate_EndDate", "2030-01-01" } }));
            // The certificate id is taken from the first ImportUserForm.aspx link on the list
            // filtered by the new type.
            string certId = Regex.Match(c.Get("/Training/Certificate/Certificate_List.aspx?tId=" + typeId), "ImportUserForm.aspx\\?key=([^\"]+)\"").Groups[1].Value;
            string paper = ExamTakingTests.NewPaper(c);
            // 认证规则 (试卷 -> 证书): 程序里没有录入它的页面, 由测试直接写入
            site.WriteRows("INSERT INTO Automatic_certification (Examination_Id, Certificate_Id, Certificate_Name, DeleteMark) VALUES ('" + paper + "', '" + certId + "', '', 1)");
            Assert.Contains("操作成功", c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=1", "Save", new Dictionary<string, string> { { "Set_IsOpen", "0" } }));
            try
            {
                string resultKey; string[] q;
                // A score of 100 must be reached before the certificate is looked for.
                Assert.Contains("<span id=\"score\">100</span>", ExamTakingTests.TakeExam(c, paper, out resultKey, out q, null, "D"));
            }
            finally
            {
                c.PostBack("/Training/LearnToSet/LearnToSet_Form.aspx?Key=1", "Save", new Dictionary<string, string> { { "Set_IsOpen", "1" } });
            }
            string holder;
            // The holder id is read directly from the site's SQLite file. If no holder row was
            // written, ExecuteScalar gives null, the path becomes ".png", and the file read below
            // throws.
            using (var conn = new SqlServerLiteConnection("Data Source=" + Path.Combine(site.SiteRoot, "App_Data", "garmerel.db")))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT CertificateUsers_Id FROM PRINOVIO_CertificateUsers WHERE CertificateUsers_CertId='" + certId + "'";
                holder = (string)cmd.ExecuteScalar();
            }
            byte[] png = File.ReadAllBytes(Path.Combine(site.SiteRoot, "Resources", "zhengshu", "Images", holder + ".png"));
            // Only the four-byte PNG signature is checked, not the QR content.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { png[0], png[1], png[2], png[3] });
            // 二维码指向的证书详情页
            string detail = c.Get("/Training/Certificate/Detail.aspx?key=" + holder);
            // The detail page reached through the QR link must name the certificate and point at
            // the same image file.
            Assert.Contains("<td class='tdValue'>焊工证</td>", detail);
            Assert.Contains("<img src='/Resources/zhengshu/Images/" + holder + ".png'", detail);
        }
    }
}
