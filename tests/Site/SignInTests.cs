/*
 * Checks sign-in over HTTP for the admin frame, the mall handlers, the APP handler and the T1
 * student page by reading the codes each one answers. In every call shown, 3 means signed in and 4
 * means a wrong password. GetLogin.ashx answers 1 or 0 for whether the session holds a user. The
 * second test uses a single client, so every login and logout lands in the same cookie session.
 */
using System.Collections.Generic;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>登录: 登录页提交给 /Mall/MallLogin.ashx, 成功后会话里有用户, 后台框架页可以打开</summary>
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
            Assert.Equal("4", wrong.Trim());
            client.LoginAdmin();
            client.Get("/Frame/MainDefault.aspx");
            // Last holds the final response after any redirect, so its request path confirms that
            // the session actually reached the frame page.
            Assert.EndsWith("/Frame/MainDefault.aspx", client.Last.RequestMessage.RequestUri.AbsolutePath);
        }

        /// <summary>商城/APP/T1 登录写入同一个会话用户, 头部状态显示它, 退出后会话没有用户</summary>
        [Fact]
        public void MallAppAndT1_SignIns_ShareTheSessionUser_SignOutEndsIt()
        {
            var client = site.NewClient();
            Assert.Contains("user_Account", client.Get("/Member/Login.aspx"));
            // A fresh client has no session user yet: GetLogin.ashx answers 0 and the head status
            // answers end.
            Assert.Equal("0", client.Get("/Mall/GetLogin.ashx").Trim());
            Assert.Equal("end", client.Get("/Mall/Mall_HeadLoginStatus.ashx").Trim());
            // MallLogin1 takes the account and the password together in one user field, joined by
            // a pipe.
            Assert.Equal("3", client.Post("/Mall/MallLogin1.ashx", new Dictionary<string, string> { { "action", "login" }, { "user", "admin|123456" } }).Trim());
            Assert.Equal("1", client.Get("/Mall/GetLogin.ashx").Trim());
            Assert.Equal("系统管理员(admin)", client.Get("/Mall/Mall_HeadLoginStatus.ashx").Trim());
            // Calling the head status handler with id=1 signs the user out, as the 0 from GetLogin
            // right after shows.
            client.Get("/Mall/Mall_HeadLoginStatus.ashx?id=1");
            Assert.Equal("0", client.Get("/Mall/GetLogin.ashx").Trim());

            Assert.Contains("\"open\":\"4\"", client.Get("/APP/userlogin.ashx?action=login&user_name=admin&user_pwd=bad"));
            Assert.Contains("\"open\":\"3\"", client.Get("/APP/userlogin.ashx?action=login&user_name=admin&user_pwd=123456"));
            Assert.Equal("1", client.Get("/Mall/GetLogin.ashx").Trim());
            // Just opening the admin login page clears the session user, as the following 0 shows.
            client.Get("/Frame/Login.aspx");
            Assert.Equal("0", client.Get("/Mall/GetLogin.ashx").Trim());

            Assert.StartsWith("4", client.Post("/T1/StudentLogin.aspx", new Dictionary<string, string> { { "username", "admin" }, { "pwd", "bad" } }));
            Assert.StartsWith("3", client.Post("/T1/StudentLogin.aspx", new Dictionary<string, string> { { "username", "admin" }, { "pwd", "123456" } }));
            Assert.Equal("1", client.Get("/Mall/GetLogin.ashx").Trim());
            // CAS.ashx takes title and content base64-encoded from UTF-8 bytes, and it answers yes
            // here for the session that the T1 login just filled.
            string b64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Case"));
            Assert.Equal("yes", client.Get("/T1/Handler/CAS.ashx?title=" + b64 + "&content=" + b64 + "&Contactway=1").Trim());
        }
    }
}
