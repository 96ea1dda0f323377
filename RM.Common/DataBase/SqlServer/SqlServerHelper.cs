using RM.DataBase.Base.Factory;

namespace RM.DataBase.DataBase.SqlServer
{
    /// <summary>
    /// SQL Server 数据库操作 (T-SQL, "@参数", [名称])。
    /// 提供程序: appSettings "DbProviderName" (默认 System.Data.SqlClient);
    /// 连接字符串: 构造参数, 为空时取 appSettings "SqlServer_RM_DB"。
    /// </summary>
    public class SqlServerHelper : DbHelper
    {
        /// <summary>
        /// An empty connection falls back to the "SqlServer_RM_DB" key.
        /// </summary>
        public SqlServerHelper()
            : this("")
        {
        }

        /// <param name="connection">连接字符串, 或 connectionStrings/appSettings 的键名; 空则用默认连接</param>
        public SqlServerHelper(string connection)
            : this(DbFactory.GetConnectionString(connection, "SqlServer_RM_DB"), DbFactory.AppSetting("DbProviderName"))
        {
        }

        /// <param name="connectionString">连接字符串</param>
        /// <param name="providerName">提供程序固定名称或工厂类型名</param>
        protected SqlServerHelper(string connectionString, string providerName)
            : base(connectionString, providerName)
        {
        }
    }
}
