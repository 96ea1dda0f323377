/*
 * Walks face enrollment and verification through HTTP. Photo draws a small JPEG in which only the
 * ellipse position varies, and Detect posts it to the detection handler and scrapes face_id from
 * the reply. The test enrolls a person as admin and compares a near copy and a shifted photo
 * against that person. It then logs a verification, checks that a member asking for the same
 * user's images does not see them, and saves the face settings. Each step reads what earlier steps
 * stored, so their order matters.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>人脸: 拍照采集 (GetFaceID → faceidSave → SaveUserFace), 验证 (FaceCompare → 人脸记录), 人脸设置</summary>
    [Collection("Site")]
    public class FaceTests
    {
        private readonly SiteFixture site;
        public FaceTests(SiteFixture site) { this.site = site; }

        /// <summary>一张 64x64 的照片: 白底上一个黑色椭圆 (x 为椭圆的横向位置)</summary>
        private static byte[] Photo(int x)
        {
            // Only the ellipse moves. With x = 10 it spans columns 10 to 40, x = 11 shifts it by
            // one column, and x = 30 puts it at 30 to 60. So the first two photos are near copies
            // and the third differs, while the gray band over rows 50 to 63 is identical in all of
            // them.
            using (var b = new Bitmap(64, 64))
            {
                using (var g = Graphics.FromImage(b)) { g.Clear(Color.White); g.FillEllipse(Brushes.Black, x, 8, 30, 40); g.FillRectangle(Brushes.Gray, 0, 50, 64, 14); }
                var ms = new MemoryStream();
                b.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Keeps the response in c.Last. When the reply has no face_id, the failed match yields an
        /// empty string, which the first enrollment check rejects.
        /// </summary>
        private static string Detect(SiteClient c, string idCore, byte[] photo)
        {
            c.Last = c.Http.PostAsync("/WebApplication1/GetFaceID.ashx?id_core=" + idCore, new ByteArrayContent(photo)).Result;
            return Regex.Match(c.Last.Content.ReadAsStringAsync().Result, "\"face_id\":\"([^\"]+)\"").Groups[1].Value;
        }

        [Fact]
        public void Face_IsEnrolled_ThenVerifiedAndLogged_OtherFaceIsRefused()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            string id = "t" + System.Guid.NewGuid().ToString("N");
            Assert.NotEqual("", Detect(c, id, Photo(10)));
            // faceidSave names the photo as id + ".jpg", the same id the detection just used, so
            // it must come after that call.
            string person = c.Get("/Training/Face/faceidSave.ashx?filename=" + id + ".jpg").Trim();
            Assert.Matches("^[0-9a-f]{32}$", person); // 人脸服务里新建的人 (person_id)
            Assert.Equal("1", c.Get("/Training/Face/SaveUserFace.ashx?action=saveface&f2=" + person + "&purl=/Resources/Face/" + id + ".jpg").Trim());
            Assert.Contains(person, c.Get("/Training/Face/Face.aspx"));

            string same = Detect(c, id + "_1", Photo(11));
            Assert.StartsWith("1,", c.Get("/WebApplication1/FaceCompare.ashx?f1=" + same + "&f2=" + person));
            string other = Detect(c, id + "_2", Photo(30));
            Assert.StartsWith("2,", c.Get("/WebApplication1/FaceCompare.ashx?f1=" + other + "&f2=" + person));
            Assert.Equal("1", c.Get("/Training/Face/SaveUserFace.ashx?action=savefacelog&f2=" + same + "&purl=Resources/Face/" + id + "_1.jpg").Trim());
            Assert.Contains("/Resources/Face/" + id + ".jpg", c.Get("/Training/Face/Face_List.aspx"));
            Assert.Contains(id + "_1.jpg", c.Get("/Training/Face/SaveUserFace.ashx?action=getfaceimg&userid=48f3889c-af8d-401f-ada2-c383031af92d"));
            Assert.DoesNotContain(id, site.NewMember("facestudent", "Face Student").Get("/Training/Face/SaveUserFace.ashx?action=getfaceimg&userid=48f3889c-af8d-401f-ada2-c383031af92d")); // 学员看别人的

            c.PostBack("/RMBase/SysConfig/face_configform.aspx", "Save", new Dictionary<string, string> { { "cblisVali", "1" }, { "txtFace_Like", "85" } });
            Assert.Contains("value=\"85\"", c.Get("/RMBase/SysConfig/face_configform.aspx"));
        }
    }
}
