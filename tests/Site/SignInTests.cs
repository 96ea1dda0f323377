using System.Collections.Generic;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>J1 登录: 登录页提交给 /Mall/MallLogin.ashx, 成功后会话里有用户, 后台框架页可以打开</summary>
    [Collection("Site")]
    public class SignInTests
    {
        private readonly SiteFixture site;
        public SignInTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void Admin_SignsIn_ThenOpensTheMainFrame_WrongPasswordIsRefused()
        {
            var client = site.NewClient();
            Assert.Contains("user_Account", client.Get("/Frame/Login.aspx"));
            string wrong = client.Post("/Mall/MallLogin.ashx", new Dictionary<string, string> { { "action", "login" }, { "user_Account", "admin" }, { "userPwd", "bad" } });
            Assert.NotEqual("3", wrong.Trim());
            client.LoginAdmin();
            client.Get("/Frame/MainDefault.aspx");
            Assert.EndsWith("/Frame/MainDefault.aspx", client.Last.RequestMessage.RequestUri.AbsolutePath);
        }
    }
}
