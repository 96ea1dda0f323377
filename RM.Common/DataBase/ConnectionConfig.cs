/*
 * Convenience entry points over DbFactory. The first picks the database helper from the
 * "DataBaseType" setting, two others return the connection string stored under the default key,
 * and the last looks up a setting by key. All of them read configuration on every call, so
 * configuration changes apply to the next call.
 */
using System.Configuration;
using RM.DataBase;
using RM.DataBase.Base.Factory;
using RM.DataBase.DataBase.Oracle;
using RM.DataBase.DataBase.SqlServer;

namespace RM.Common.DotNetCode
{
    /// <summary>
    /// 按 appSettings "DataBaseType" (SqlServer / Oracle, 默认 SqlServer) 取默认数据库的操作对象
    /// </summary>
    public static class DataBaseType
    {
        public static IDbHelper NewIDbHelper()
        {
            string type = DbFactory.AppSetting("DataBaseType") ?? "";
            // The comparison is trimmed and case-insensitive, so " ORACLE " selects Oracle; any
            // other value, including a missing one, selects SQL Server.
            if (type.Trim().ToLower() == "oracle")
            {
                return new OracleHelper("");
            }
            return new SqlServerHelper("");
        }
    }

    /// <summary>
    /// 默认连接字符串 (appSettings "SqlServer_RM_DB")
    /// </summary>
    public static class DbConnStr
    {
        public static string DBConnStr
        {
            // Passing "" makes GetConnectionString go straight to the default appSettings key.
            get { return DbFactory.GetConnectionString("", "SqlServer_RM_DB"); }
        }
    }
}

namespace RM.DataBase
{
    /// <summary>
    /// 按键名读连接配置: appSettings, 再 connectionStrings; 都没有时为空串 (即默认连接)
    /// </summary>
    public static class ComConnectionHelper
    {
        public static string GetAppSetting(string key)
        {
            string value = DbFactory.AppSetting(key);
            // This checks appSettings before connectionStrings, which is the reverse of
            // GetConnectionString. An empty appSettings value counts as missing because AppSetting
            // returns null for it.
            if (value != null) return value;
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[key];
            return setting != null ? setting.ConnectionString : "";
        }
    }

    /// <summary>
    /// 数据库配置节: 本地库连接字符串 (appSettings "SqlServer_RM_DB")
    /// </summary>
    public static class DBSection
    {
        public static class DataBaseConfig
        {
            public static string LocalDBConn
            {
                get { return DbFactory.GetConnectionString("", "SqlServer_RM_DB"); }
            }
        }
    }
}
