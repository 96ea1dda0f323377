// 005 中几个文件 using 了旧版本的命名空间 (RM.BaseManager, CalroTra.IBLL.Base,
// GARMEREL.Busines.WorkFlow, Models), 这些文件里并没有用到其中的类型。
// 在这里声明这些命名空间, 让那些 using 能够解析。
namespace RM.BaseManager { }
namespace CalroTra.IBLL.Base { }
namespace GARMEREL.Busines.WorkFlow { }
namespace Models { }

namespace CalroTra.IBLL.Base
{
    /// <summary>
    /// 常量: 连接字符串的名称 (SqlServerHelper 按名称查 connectionStrings / appSettings)
    /// </summary>
    public static class ConstValues
    {
        /// <summary>
        /// 基础库 (PDA) 的连接: 与默认连接同库
        /// </summary>
        public const string Base_PDAConnectionStringName = "SqlServer_RM_DB";
    }
}
