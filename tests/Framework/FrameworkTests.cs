using RM.Common.DotNetEncrypt;
using Xunit;

namespace GARMEREL.Tests.Framework
{
    /// <summary>
    /// 框架: 密码的 MD5 和链接参数的 DES.
    /// </summary>
    public class FrameworkTests
    {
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
