using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>J34 直播: 建直播 (开始时间不能早于现在), 列表, 直播间, 在线名单, 互动记录, 主讲页, 删除</summary>
    [Collection("Site")]
    public class LiveTests
    {
        private readonly SiteFixture site;
        public LiveTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void Live_IsCreatedListedAndUsed_ThenDeleted()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            Assert.Contains("<a href=\"/LiveTelecast/LiveTelecast_Form.aspx\" target=\"main\">新建直播</a>", c.Get("/Frame/MainDefault.aspx"));
            var form = new Dictionary<string, string> { { "LiveTelecast_Name", "物理直播课" }, { "LiveTelecast_StartDate", "2020-01-01 09:00" }, { "LiveTelecast_IsOpen", "1" }, { "LiveTelecast_MaxCount", "50" } };
            Assert.Contains("开始时间不能早于当前时间", c.PostBack("/LiveTelecast/LiveTelecast_Form.aspx", "Save", form));
            form["LiveTelecast_StartDate"] = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd 09:00");
            Assert.Contains("操作成功", c.PostBack("/LiveTelecast/LiveTelecast_Form.aspx", "Save", form));

            string list = c.Get("/LiveTelecast/LoadTelecastData.ashx?curIndex=1&keywords=物理");
            string key = Regex.Match(list, "\"LiveTelecast_Id\":\"([^\"]+)\",\"LiveTelecast_Name\":\"物理直播课\"").Groups[1].Value;
            Assert.NotEqual("", key);
            string lives = c.Get("/LiveTelecast/Live_TelecastList.aspx?data=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
            Assert.Contains("物理直播课", lives);
            // 直播列表每行的编辑、主持、录像链接
            foreach (string page in new[] { "LiveTelecast_Form", "Live_Chairman", "Live_Recorded" })
                Assert.Contains("href=\"/LiveTelecast/" + page + ".aspx?key=" + key + "\"", lives);
            Assert.Contains("value=\"物理直播课\"", c.Get("/LiveTelecast/LiveTelecast_Form.aspx?key=" + key));
            Assert.Contains("<h2>物理直播课</h2>", c.Get("/LiveTelecast/Live_Recorded.aspx?key=" + key));
            Assert.Contains("物理直播课", c.Get("/Live/Room.aspx?key=" + key));

            Assert.Contains("\"Name\":\"Tom\"", c.Get("/LiveTelecast/LiveTransferData.ashx?key=" + key + "&id=u1&name=Tom&login=0"));
            Assert.Equal("0", c.Post("/LiveTelecast/AjaxInteract.ashx", new Dictionary<string, string> { { "key", key }, { "context", "老师好" } }));
            Assert.Contains("\"LiveInteract_Context\":\"老师好\"", c.Get("/LiveTelecast/GetLiveHistory.ashx?key=" + key + "&index=1"));
            Assert.Contains("物理直播课", c.Get("/LiveTelecast/Live_Chairman.aspx?key=" + key));

            c.Get("/Training/LiveTelecast/DeleteLive.ashx?action=delete&key=" + key);
            Assert.DoesNotContain(key, c.Get("/LiveTelecast/LoadTelecastData.ashx?curIndex=1"));
        }
    }
}
