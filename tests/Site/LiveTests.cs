/*
 * Drives the live-broadcast pages end to end over HTTP against the shared site, using an admin
 * client and a member client that each keep their own session. The first test creates a broadcast
 * through the plain form and reads its id from the JSON list handler. It then checks which row
 * links each role sees, exercises the room, transfer, interaction and history handlers, and
 * deletes the broadcast. The second test saves through the live-service form, first with no
 * service account so the save is refused, then with an account written into Redis. It opens both
 * rooms, uploads a recording and deletes, and the finally block removes the account keys again.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>直播: 建直播 (开始时间不能早于现在), 列表, 直播间, 在线名单, 互动记录, 主讲页, 删除</summary>
    [Collection("Site")]
    public class LiveTests
    {
        /// <summary>
        /// xUnit gives every class in the "Site" collection the same fixture instance, so rows
        /// created here stay visible to the other tests in that collection.
        /// </summary>
        private readonly SiteFixture site;
        public LiveTests(SiteFixture site) { this.site = site; }
        /// <summary>LoadTelecastData.ashx 没有找到直播时的回答</summary>
        private const string NoLive = "{\"errorcode\":2,\"currpage\":1,\"sumpage\":1}";

        [Fact]
        public void Live_IsCreatedListedAndUsed_ThenDeleted()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // The start date lies in the past so the first save hits the start-time check; the
            // same dictionary is reused afterwards with only the date changed.
            var form = new Dictionary<string, string> { { "LiveTelecast_Name", "物理直播课" }, { "LiveTelecast_StartDate", "2020-01-01 09:00" }, { "LiveTelecast_IsOpen", "1" }, { "LiveTelecast_MaxCount", "50" } };
            Assert.Contains("开始时间不能早于当前时间", c.PostBack("/LiveTelecast/LiveTelecast_Form.aspx", "Save", form));
            // Tomorrow at 09:00 is in the future whatever time the test runs, e.g. at 23:59 today.
            form["LiveTelecast_StartDate"] = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 09:00");
            Assert.Contains("操作成功", c.PostBack("/LiveTelecast/LiveTelecast_Form.aspx", "Save", form));

            // The list page shows one day, chosen by data, so tomorrow (the start day) is
            // requested.
            string lives = c.Get("/LiveTelecast/Live_TelecastList.aspx?data=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
            Assert.Contains("物理直播课", lives);
            // 列表页的脚本按名称、分类、日期、状态列出能看的直播 (LoadTelecastData.ashx)
            Assert.Contains("/LiveTelecast/LoadTelecastData.ashx?keywords=", lives);
            // The keyword is escaped because it is non-ASCII; the other filters are empty and page
            // 1 is asked for. The same URL is reused after deletion.
            string physics = "/LiveTelecast/LoadTelecastData.ashx?keywords=" + Uri.EscapeDataString("物理") + "&lt=&state=&ld=&curIndex=1";
            string list = c.Get(physics);
            // Requiring the name right after the id ties the captured key to this broadcast; if it
            // is not listed the group is empty and the next assert fails.
            string key = Regex.Match(list, "\"LiveTelecast_Id\":\"([^\"]+)\",\"LiveTelecast_Name\":\"物理直播课\"").Groups[1].Value;
            Assert.NotEqual("", key);
            // 直播列表每行的编辑、主持、录像链接; 编辑、主持、删除只给管理这节直播的人 (创建人、讲师、助教), 学员只看到录像和直播间
            foreach (string page in new[] { "LiveTelecast_Form", "Live_Chairman", "Live_Recorded" })
                Assert.Contains("href=\"/LiveTelecast/" + page + ".aspx?key=" + key + "\"", lives);
            // A new non-admin member loads the same day's list and must get only the recording
            // link for this row.
            string seen = site.NewMember("livestudent", "直播学员").Get("/LiveTelecast/Live_TelecastList.aspx?data=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
            Assert.Contains("href=\"/LiveTelecast/Live_Recorded.aspx?key=" + key + "\"", seen);
            Assert.DoesNotContain("/LiveTelecast/LiveTelecast_Form.aspx?key=" + key, seen);
            Assert.DoesNotContain("/LiveTelecast/Live_Chairman.aspx?key=" + key, seen);
            Assert.DoesNotContain("DeleteLive('" + key + "')", seen);
            // 按直播名称查询 (列表页的表单) 带上所选的日期 data
            Assert.Contains("<input type=\"hidden\" name=\"data\" id=\"keyworkDate\" />", lives);
            // The edit form, the recording page and the room each look the broadcast up by the key
            // parameter.
            Assert.Contains("value=\"物理直播课\"", c.Get("/LiveTelecast/LiveTelecast_Form.aspx?key=" + key));
            Assert.Contains("<h2>物理直播课</h2>", c.Get("/LiveTelecast/Live_Recorded.aspx?key=" + key));
            Assert.Contains("物理直播课", c.Get("/Live/Room.aspx?key=" + key));

            // The user given in the query (id u1, name Tom, login 0) must come back in the
            // transfer handler's JSON.
            Assert.Contains("\"Name\":\"Tom\"", c.Get("/LiveTelecast/LiveTransferData.ashx?key=" + key + "&id=u1&name=Tom&login=0"));
            // The test expects "0" and then finds the posted text on page 1 of the interaction
            // history.
            Assert.Equal("0", c.Post("/LiveTelecast/AjaxInteract.ashx", new Dictionary<string, string> { { "key", key }, { "context", "老师好" } }));
            Assert.Contains("\"LiveInteract_Context\":\"老师好\"", c.Get("/LiveTelecast/GetLiveHistory.ashx?key=" + key + "&index=1"));
            Assert.Contains("物理直播课", c.Get("/LiveTelecast/Live_Chairman.aspx?key=" + key));

            // 每行的 "删除" (DeleteLive): 脚本把 action=delete 和主键交给 DeleteLive.ashx (没有用直播服务的直播: 删除后不答)
            Assert.Contains("onclick=\"DeleteLive('" + key + "')\">删除</a>", lives);
            // The delete goes to the /Training path, not to /LiveTelecast as the list does, and
            // the trimmed reply is empty.
            Assert.Equal("", c.Post("/Training/LiveTelecast/DeleteLive.ashx", new Dictionary<string, string> { { "action", "delete" }, { "key", key } }).Trim());
            // Repeating the physics search proves the row is gone.
            Assert.Equal(NoLive, c.Get(physics).Trim());
        }

        [Fact]
        public void Live_CreatedThroughTheLiveService_OpensItsTeacherAndStudentRooms()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            // 直播信息页 (Edupass 直播服务, 替身 stubs/EdupassLive): 讲师/助教的名称由页面脚本随选择写进隐藏框
            var fields = new Dictionary<string, string> {
                { "LiveTelecast_Name", "化学直播课" }, { "LiveTelecast_StartDate", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 09:00") }, { "LiveTelecast_MaxCount", "30" },
                { "LiveTelecast_IsOpen", "1" }, { "LiveTelecast_Teacher", "系统管理员" }, { "LiveTelecast_AssTeacher", "系统管理员" } };
            // 没有买直播服务 (程序里没有地方写入 Edupass 账号): 服务拒绝, 页面显示它的提示, 直播没有建
            string refused = c.PostBack("/Training/LiveTelecast/LiveTelecastFrom.aspx", "Save", fields);
            // The refusal is recognised by the script call that reveals the msgedu box, together
            // with the box itself rendered hidden.
            Assert.Contains("$(\"#msgedu\").show()", refused);
            Assert.Contains("<div id=\"msgedu\" style=\"display:none;", refused);
            // Nothing named 化学 is listed, so the refused save created no row.
            Assert.Equal(NoLive, c.Get("/LiveTelecast/LoadTelecastData.ashx?curIndex=1&keywords=化学").Trim());
            // 只给授权用户看的直播 (没选用户组) 也照样交给直播服务
            Assert.Contains("$(\"#msgedu\").show()", c.PostBack("/Training/LiveTelecast/LiveTelecastFrom.aspx", "Save", new Dictionary<string, string>(fields) { ["LiveTelecast_IsOpen"] = "0" }));
            // 买下服务得到的账号: 测试自己写进代码读的 Redis 键
            var redis = new RM.Common.DotNetRedis.HashOperator();
            // Both keys are removed in finally, so other tests still see the site without a
            // service account.
            redis.Set("zhuce_EdupassLiveUserName", "garmerel-test", 0);
            redis.Set("zhuce_EdupassLiveToKen", "test-token", 0);
            try
            {
                Assert.Contains("操作成功", c.PostBack("/Training/LiveTelecast/LiveTelecastFrom.aspx", "Save", fields));
                // The id is captured the same way as in the first test.
                string key = Regex.Match(c.Get("/LiveTelecast/LoadTelecastData.ashx?curIndex=1&keywords=化学"), "\"LiveTelecast_Id\":\"([^\"]+)\",\"LiveTelecast_Name\":\"化学直播课\"").Groups[1].Value;
                Assert.NotEqual("", key);
                // 直播列表 (开播那天) 的行链到讲师和学员直播间
                string listUrl = "/LiveTelecast/Live_TelecastList.aspx?keywork=" + Uri.EscapeDataString("化学") + "&data=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                string list = c.Get(listUrl);
                // Each pair is the room page name and its label, e.g. LivePage with 讲师.
                foreach (var room in new[] { new[] { "LivePage", "讲师" }, new[] { "LiveStuPage", "学员" } })
                {
                    Assert.Contains("<a href=\"/Training/LiveTelecast/" + room[0] + ".aspx?liveid=" + key + "\">" + room[1] + "直播间</a>", list);
                    // The room page embeds the service page in an iframe; its src is HTML-encoded
                    // in the markup, so it is decoded before being fetched.
                    string src = Regex.Match(c.Get("/Training/LiveTelecast/" + room[0] + ".aspx?liveid=" + key), "<iframe[^>]*src=\"([^\"]+)\"").Groups[1].Value;
                    Assert.StartsWith("/EdupassLive/", src);
                    string page = c.Get(System.Net.WebUtility.HtmlDecode(src));
                    Assert.Contains("<h3>化学直播课</h3>", page);
                    Assert.Contains("<p>" + room[1] + ": 系统管理员", page);
                }
                // 讲师进了直播间 (开播): 列表的状态为直播中
                Assert.Contains("<td>直播中</td>", c.Get(listUrl));
                // 直播服务上传录像 (WebService/LiveVideo.ashx): LiveDes 为 Web.config 的 LiveDesText 用 LiveDesKey 加密; 别的密文不收 (8)
                var service = site.NewClient();
                // Each pair is a plaintext and the expected reply; both are encrypted with the
                // same key, so only the text decides acceptance.
                foreach (var des in new[] { new[] { "GARMEREL live recording", "OK" }, new[] { "another text", "8" } })
                {
                    var upload = new System.Net.Http.MultipartFormDataContent();
                    // Strips the quotes from the boundary, as MultipartPostBack does.
                    foreach (var p in upload.Headers.ContentType.Parameters) if (p.Name == "boundary") p.Value = p.Value.Trim('"');
                    upload.Add(new System.Net.Http.StringContent(key), "LiveId");
                    upload.Add(new System.Net.Http.StringContent(RM.Common.DotNetEncrypt.DESEncrypt.Encrypt(des[0], "GARMEREL-LiveVideo")), "LiveDes");
                    upload.Add(new System.Net.Http.ByteArrayContent(new byte[] { 1, 2, 3 }), "file", "lesson.flv");
                    Assert.Equal(des[1], service.Post("/WebService/LiveVideo.ashx", upload).Trim());
                }
                // The accepted upload is stored under Resources/Live/<key>/ with the file name
                // sent in the part.
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(site.SiteRoot, "Resources", "Live", key, "lesson.flv")));
                // This delete is a GET with action and key in the query.
                Assert.Equal("3", c.Get("/Training/LiveTelecast/DeleteLive.ashx?action=delete&key=" + key).Trim()); // 直播服务答 108: 操作成功
            }
            finally
            {
                // Runs even when an assert above fails.
                redis.Remove("zhuce_EdupassLiveUserName");
                redis.Remove("zhuce_EdupassLiveToKen");
            }
        }
    }
}
