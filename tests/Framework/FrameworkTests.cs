using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetRedis;
using Xunit;

namespace GARMEREL.Tests.Framework
{
    /// <summary>
    /// 框架: 登录用户 (Session)、配置与界面文字、Redis 哈希、DES.
    /// Redis 测试连 appSettings "RedisServer" (127.0.0.1:6379), 需 redis-server 已启动.
    /// </summary>
    public class FrameworkTests
    {
        private static HttpContext NewContextWithSession()
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            HttpSessionStateContainer session = new HttpSessionStateContainer("test", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            return context;
        }

        [Fact]
        public void SessionUser_AddGetDelete_RoundTrip()
        {
            HttpContext.Current = NewContextWithSession();
            try
            {
                Assert.Null(RequestSession.GetSessionUser());
                RequestSession.AddSessionUser(new SessionUser { UserId = "u1", UserAccount = "admin", UserName = "管理员(admin)", RoleType = "1", Open = "" });
                SessionUser user = RequestSession.GetSessionUser();
                Assert.Equal("u1", user.UserId);
                Assert.Equal("admin", user.UserAccount);
                Assert.Equal("1", user.RoleType);
                RequestSession.DelSessionUser();
                Assert.Null(RequestSession.GetSessionUser());
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        [Fact]
        public void Config_And_LanguageFile_Lookup()
        {
            Assert.Equal("zh-CN", ConfigHelper.GetAppSettings("Language"));
            Assert.Equal("", ConfigHelper.GetAppSettings("NoSuchSetting"));
            Assert.Equal("zh-CN", LanguageHelper.GetIElangage());
            Assert.Equal("操作成功", LanguageHelper.GetKey("CG"));
            Assert.Equal("单选题", LanguageHelper.GetKey("SmartQuestion_danxuan", ""));
            Assert.Equal("NoSuchKey_x", LanguageHelper.GetKey("NoSuchKey_x"));
            Assert.Equal("默认文字", LanguageHelper.GetKey("NoSuchKey_x", "默认文字"));
        }

        [Fact]
        public void Redis_HashAndString_SetGetRemove()
        {
            HashOperator redis = new HashOperator();
            string hashId = "GARMEREL_Test_" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.True(redis.Set<SessionUser>(hashId, "k1", new SessionUser { UserId = "u1", UserName = "张三" }, 60));
                redis.Set<SessionUser>(hashId, "k2", new SessionUser { UserId = "u2" });
                Assert.True(redis.Exist<SessionUser>(hashId, "k1"));
                Assert.Equal("张三", redis.Get<SessionUser>(hashId, "k1").UserName);
                Assert.Equal(2, redis.GetAll<SessionUser>(hashId).Count);
                Assert.Contains("k2", redis.GetHashKeys(hashId));
                Assert.True(redis.Remove(hashId, "k1"));
                Assert.Null(redis.Get<SessionUser>(hashId, "k1"));

                redis.Set(hashId + "_str", "<html/>", 60);
                Assert.Equal("<html/>", redis.Get(hashId + "_str"));
                Assert.Equal(2, redis.GetOrderAll(hashId).Count);
                redis.Delekey(hashId);
                Assert.Null(redis.Get(hashId + "_str"));
                Assert.Empty(redis.GetHashKeys(hashId));
            }
            finally
            {
                redis.Delekey(hashId);
            }
        }

        [Fact]
        public void Md5MatchesKnownVector_DesRoundTrips()
        {
            // 密码按 32 位小写 MD5 存 (种子管理员 admin / 123456)
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", Md5Helper.MD5("123456", 32));
            Assert.Equal("49ba59abbe56e057", Md5Helper.MD5("123456", 16));
            string secret = DESEncrypt.Encrypt("/Resources/课件/a.pdf?x=1", "key");
            Assert.Matches("^[0-9A-F]+$", secret);
            Assert.Equal("/Resources/课件/a.pdf?x=1", DESEncrypt.Decrypt(secret, "key"));
            Assert.NotEqual(secret, DESEncrypt.Encrypt("/Resources/课件/a.pdf?x=1", "YOUR_KEY"));
        }
    }
}
