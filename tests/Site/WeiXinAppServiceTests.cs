using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using RM.Common.DotNetEncrypt;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>J49 微信菜单, J50 APP 接口, J51 T3 接口 WebService</summary>
    [Collection("Site")]
    public class WeiXinAppServiceTests
    {
        private readonly SiteFixture site;
        public WeiXinAppServiceTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void J49_WeiXinMenu_CreatedReadBackAndDeleted()
        {
            var c = site.NewClient();
            c.LoginAdmin();
            string token = c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetToken" }, { "appId", "wxlocal" }, { "appSecret", "s3cret" } }).Trim();
            Assert.NotEqual("-1", token);
            string created = c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> {
                { "dotype", "CreateMenu" }, { "token", token }, { "menu.button[0].name", "课程" },
                { "menu.button[0].type", "internet" }, { "menu.button[0].url", site.BaseUrl + "/Mall/Mall_Index.aspx" } });
            Assert.Contains("\"state\":true", created);
            Assert.Contains("课程", c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetMenu" }, { "token", token } }));
            c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "DeleteMenu" }, { "token", token } });
            Assert.DoesNotContain("课程", c.Post("/WeiXin/SetMenu.ashx", new Dictionary<string, string> { { "dotype", "GetMenu" }, { "token", token } }));
        }

        [Fact]
        public void J50_AppLogin_ReturnsTheUser_WrongPasswordIsRefused()
        {
            var c = site.NewClient();
            string ok = c.Get("/APP/userlogin.ashx?action=login&user_name=admin&user_pwd=123456");
            Assert.Contains("\"UserAccount\":\"admin\"", ok);
            Assert.Contains("\"open\":\"3\"", ok);
            string bad = c.Get("/APP/userlogin.ashx?action=login&user_name=admin&user_pwd=bad");
            Assert.Contains("\"open\":\"4\"", bad);
        }

        private string Soap(SiteClient c, string method, string body)
        {
            var content = new StringContent("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                + method + " xmlns=\"http://tempuri.org/\">" + body + "</" + method + "></soap:Body></soap:Envelope>", Encoding.UTF8, "text/xml");
            content.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            c.Last = c.Http.PostAsync("/WebService/T3_Interface.asmx", content).Result;
            return c.Last.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void J51_T3Interface_AddsMemberFinance_OnlyWithAFreshStamp()
        {
            var c = site.NewClient();
            string member = "<Member_ID>t3-m1</Member_ID><Member_CODE>T3001</Member_CODE><Member_Name>张三</Member_Name><FIN_BillCount>2</FIN_BillCount>"
                + "<FIN_ConsumedMoney>30.5</FIN_ConsumedMoney><FIN_AvailableMoney>69.5</FIN_AvailableMoney><status>0</status><strText>";
            string stale = DESEncrypt.Encrypt(DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss"), "user");
            Assert.Contains("<AddMember_MainResult>false</AddMember_MainResult>", Soap(c, "AddMember_Main", member + stale + "</strText>"));
            string fresh = DESEncrypt.Encrypt(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "user");
            Assert.Contains("<AddMember_MainResult>true</AddMember_MainResult>", Soap(c, "AddMember_Main", member + fresh + "</strText>"));
            string info = Soap(c, "GetMemberInfo", "<Member_ID>t3-m1</Member_ID>");
            Assert.Contains("<Member_Name>张三</Member_Name>", info);
            Assert.Contains("<FIN_AvailableMoney>69.5</FIN_AvailableMoney>", info);
        }
    }
}
