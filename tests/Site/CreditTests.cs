/*
 * Checks credits, points and rankings through the admin forms. Two credit grants are summed per
 * user in the credit list, and a point grant shows both in the point list and in the user's point
 * detail. A ranking is added and then deleted, and a settings save with an empty start date is
 * refused. Every step runs in one admin session against the admin user's fixed key.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>学分/积分/星级: 给学员加学分和积分, 用户列表的期间合计, 积分明细; 星级的新增和删除</summary>
    [Collection("Site")]
    public class CreditTests
    {
        /// <summary>
        /// Key of the admin user passed to the credit and point forms; this user's rows show as
        /// admin in the lists.
        /// </summary>
        private const string Admin = "48f3889c-af8d-401f-ada2-c383031af92d";
        private readonly SiteFixture site;
        public CreditTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void CreditsAndPoints_AreSummedPerUser_RankingsAreKept()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            Assert.Contains("操作成功", c.PostBack("/Training/Credit/Credit_Form.aspx?key=" + Admin, "Save", new Dictionary<string, string> { { "Credit", "2.5" }, { "CreditExplain", "安全课程" } }));
            Assert.Contains("操作成功", c.PostBack("/Training/Credit/Credit_Form.aspx?key=" + Admin, "Save", new Dictionary<string, string> { { "Credit", "1" }, { "CreditExplain", "消防课程" } }));
            // 2.5 + 1 = 3.5: the list sums both grants for the user, here filtered by an
            // organization id.
            Assert.Contains("<td>admin</td><td>3.5</td>", c.Get("/Training/Credit/Credit_List.aspx?Organization_ID=00000000-0000-0000-0000-0000000000a1"));
            // 列表里排在前面的学员没有学分 (合计为 0): 管理员的 3.5 仍是 3.5
            site.NewMember("aacredit", "无学分学员");
            // The member with no credits, whose account aacredit is listed ahead of admin, has a
            // total of 0; that must not change admin's 3.5 in the unfiltered list.
            Assert.Contains("<td>admin</td><td>3.5</td>", c.Get("/Training/Credit/Credit_List.aspx"));

            Assert.Contains("操作成功", c.PostBack("/Training/Credit/Integra_Form.aspx?key=" + Admin, "Save", new Dictionary<string, string> { { "Integra", "10" }, { "IntegraExplain", "发帖奖励" } }));
            Assert.Contains("<td>admin</td><td>10</td>", c.Get("/Training/Credit/Integra_List.aspx"));
            Assert.Contains("发帖奖励", c.Get("/Training/Credit/Integra_User.aspx?Key=" + Admin));

            Assert.Contains("操作成功", MultipartPostBack.Send(c, "/Training/CreditRanking/Ranking_Form.aspx", "Save",
                new Dictionary<string, string> { { "ParamName", "金牌学员" }, { "ParamValue", "500" } }, "FileUpload1"));
            Assert.Contains("<td>金牌学员</td><td>500</td>", c.Get("/Training/CreditRanking/Ranking_List.aspx"));
            // The ranking is deleted by its name, URL-escaped because it is Chinese text; the
            // handler answers 1.
            Assert.Equal("1", c.Get("/Training/CreditRanking/DeleteRanking.ashx?key=" + Uri.EscapeDataString("金牌学员")));
            Assert.Contains("<center>暂无数据</center>", c.Get("/Training/CreditRanking/Ranking_List.aspx"));

            // 积分设置: 开始日期留空不保存, 设置页照常打开
            Assert.Contains("操作失败", c.PostBack("/Training/Credit/Integra_Set.aspx", "Save", new Dictionary<string, string> { { "Credit_Startdate", "" }, { "Credit_Enddate", "2099-12-31" } }));
            Assert.Contains("value=\"2000-01-01\"", c.Get("/Training/Credit/Integra_Set.aspx"));
        }
    }
}
