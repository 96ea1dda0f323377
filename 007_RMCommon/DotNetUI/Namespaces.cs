// UserStudent_List.aspx.cs using 下列命名空间, 但不用其中的类型; 每个放一个类型, 使命名空间存在。

namespace RM.Common.DotNetUI.ExcelXmlWriter
{
    /// <summary>命名空间占位</summary>
    public static class ExcelXmlWriterNamespace
    {
    }
}

namespace RM.Common.DotNetUI.ICSharpCode.SharpZipLib
{
    /// <summary>命名空间占位</summary>
    public static class SharpZipLibNamespace
    {
    }
}

namespace RM.Common.DotNetUI.ICSharpCode.SharpZipLib.Zip
{
    /// <summary>命名空间占位</summary>
    public static class ZipNamespace
    {
    }
}

namespace RM.Common.DotNetUI.SelectFolder
{
    /// <summary>命名空间占位</summary>
    public static class SelectFolderNamespace
    {
    }
}
