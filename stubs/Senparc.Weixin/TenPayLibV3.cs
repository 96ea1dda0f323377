// 替身 (plain stand-in): 代替 Senparc.Weixin.MP SDK 的 Senparc.Weixin.MP.TenPayLibV3 (微信支付)。
// 站点只 using 这个命名空间 (证书与活动页面), 不调用其中的成员; 这里只让命名空间存在。
namespace Senparc.Weixin.MP.TenPayLibV3
{
    internal static class NamespaceMarker
    {
    }
}
