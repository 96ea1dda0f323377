using RM.Common.DotNetEncrypt;
using RM.Common.DotNetUI;
using Xunit;

namespace GARMEREL.Tests.Framework
{
    public class CodeHelperTests
    {
        [Fact]
        public void Md5_MatchesKnownVector_AndShortFormIsMiddle16()
        {
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", Md5Helper.MD5("123456", 32));
            Assert.Equal("49ba59abbe56e057", Md5Helper.MD5("123456", 16));
        }

        [Fact]
        public void PageDown_CountsPagesAndClampsCurrentPage()
        {
            Assert.Equal(3, PageDown.GetPageCount(25, 10));
            Assert.Equal(1, PageDown.GetPageCount(0, 10));
            Assert.Equal(3, PageDown.GetCurrentPage("9", 3));
            Assert.Equal(1, PageDown.GetCurrentPage("abc", 3));
            Assert.Equal("/Mall/Nlist.aspx?id=2&page=3", PageDown.GetPageUrl("/Mall/Nlist.aspx?id=2&page=1", 3));
        }
    }
}
