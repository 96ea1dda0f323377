/*
 * Tests recharge cards. The admin generates a batch of three cards and reads their numbers and
 * passwords back from the Excel workbook that the form returns. Card one recharges the admin and
 * is refused when used again, card two recharges a new member, and card three logs in directly as
 * a new account. Last, an order placed by the member is checked on the student finance page.
 */
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>财务: 生成充值卡 (导出卡号密码的 Excel), 用卡充值 (一张卡只能用一次), 财务流水</summary>
    [Collection("Site")]
    public class FinanceTests
    {
        private readonly SiteFixture site;
        public FinanceTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void Card_IsGeneratedAndRecharged_Once()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            var fields = new Dictionary<string, string> { { "Card_BatchNum", "901" }, { "SumCount", "3" }, { "Card_MarkCount", "1" }, { "Card_EndTime", "365" }, { "Card_Money", "66" } };
            // Posting without a button name makes the response an .xls workbook; SumCount 3 yields
            // three cards, which are read below from rows 1 to 3 of its first sheet.
            c.PostBack("/Finance/Card/Funance_CardForm.aspx", null, fields);
            var sheet = new HSSFWorkbook(new MemoryStream(c.Last.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0);
            // A leading apostrophe on a cell value is stripped before use.
            string cardId = sheet.GetRow(1).GetCell(0).StringCellValue.TrimStart('\'');
            string pwd = sheet.GetRow(1).GetCell(1).StringCellValue.TrimStart('\'');

            var card = new Dictionary<string, string> { { "Card_ID", cardId }, { "Card_Pwd", pwd } };
            Assert.Contains("操作成功", c.PostBack("/Finance/Finance_RechargeCard.aspx", "Save", card));
            // Using the same card a second time is refused with 学习卡信息有误, so each card recharges
            // only once.
            Assert.Contains("学习卡信息有误", c.PostBack("/Finance/Finance_RechargeCard.aspx", "Save", card));
            // 财务流水 (菜单): 按操作人查询
            string flows = c.PostBack("/Finance/Finflow_List.aspx", null, new Dictionary<string, string> { { "Finance_Account_UserName", "系统管理员(admin)" }, { "Finance_Account_Date", "" } });
            Assert.Contains("<td>学习卡充值</td><td>66.00</td>", flows); // decimal(18,2), as SQL Server gives it

            // 新学员 (还没有学习记录和学分) 用第二张卡充值, 手机端个人信息页显示余额
            var member = site.NewMember("card" + System.Guid.NewGuid().ToString("N").Substring(0, 8), "充值学员");
            var card2 = new Dictionary<string, string> { { "Card_ID", sheet.GetRow(2).GetCell(0).StringCellValue.TrimStart('\'') }, { "Card_Pwd", sheet.GetRow(2).GetCell(1).StringCellValue.TrimStart('\'') } };
            Assert.Contains("操作成功", member.PostBack("/Finance/Finance_RechargeCard.aspx", "Save", card2));
            Assert.Contains("余额: 66 |", member.Get("/Member/stuInfo_mobile.aspx"));
            // 用第三张卡的卡号密码登录: 建用户和会员, 卡上余额记入会员
            var cardUser = site.NewClient();
            // The login handler answers 3 for a login with the third card's number and password;
            // the balance check below shows the card's 66 on the new account.
            Assert.Equal("3", cardUser.Post("/Mall/MallLogin.ashx", new Dictionary<string, string> { { "action", "login" }, { "user_Account", sheet.GetRow(3).GetCell(0).StringCellValue.TrimStart('\'') }, { "userPwd", sheet.GetRow(3).GetCell(1).StringCellValue.TrimStart('\'') } }).Trim());
            Assert.Contains("余额: 66 |", cardUser.Get("/Member/stuInfo_mobile.aspx"));
            // 学员财务 (学员订单明细): 该学员的订单, 会员列显示他的姓名
            string oid = MallTests.Order(member, MallTests.AddProduct(c, "Finance Book", "20", "G-book|用户工作组|Book group"), "20");
            string uid = System.Text.RegularExpressions.Regex.Match(member.Get("/Mall/Backstage/BackstageGet.ashx?action=Guser"), "\"User_ID\":\"([^\"]+)\"").Groups[1].Value;
            // The row shows the group name Book group and, further on, the member's name 充值学员.
            Assert.Matches("<td>Book group</td>.*<td>充值学员</td>", c.Get("/Finance/FinStuList.aspx?orderid=" + oid + "&userid=" + uid));
        }
    }
}
