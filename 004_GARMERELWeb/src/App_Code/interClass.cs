// Training/Learn/Interacts.ashx.cs 引用命名空间 GARMEREL.Web.App_Code.interClass, 但不用其中的类型;
// 放一个类型, 使命名空间存在。

namespace GARMEREL.Web.App_Code.interClass
{
    /// <summary>命名空间占位</summary>
    internal static class InterClassNamespace
    {
    }
}
