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
