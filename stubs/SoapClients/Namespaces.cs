// 替身 (plain stand-in): 服务引用 baseAPI 与 MallService 的生成代码缺失。站点只 using 这两个命名空间
// (Practise、Report_mobile、Mall_Finance_Order_m), 不调用其中任何成员; 这里只让命名空间存在。
namespace GARMEREL.Web.baseAPI
{
    internal static class NamespaceMarker
    {
    }
}

namespace GARMEREL.Web.MallService
{
    internal static class NamespaceMarker
    {
    }
}
