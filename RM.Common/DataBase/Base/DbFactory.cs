/*
 * Resolves an ADO.NET provider factory and a connection string from configuration. DbHelper calls
 * GetFactory once per instance, and the connection helpers call GetConnectionString with a
 * fallback appSettings key. AppSetting turns an empty value into null so that callers can chain
 * fallbacks with ??.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Reflection;

namespace RM.DataBase.Base.Factory
{
    /// <summary>
    /// 取得数据库提供程序工厂和连接字符串 (读 Web.config 的 appSettings / connectionStrings)
    /// </summary>
    public static class DbFactory
    {
        /// <summary>
        /// 读 appSettings 的值, 没有时返回 null
        /// </summary>
        public static string AppSetting(string key)
        {
            string value = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings(key);
            // Mapping "" to null lets an empty configured value fall through to the next ??
            // alternative instead of being used.
            return value == "" ? null : value;
        }

        /// <summary>
        /// 按提供程序名取工厂: 先按注册的固定名称 (DbProviderFactories, 如 "System.Data.SqlClient"),
        /// 找不到时把它当作工厂类型名 ("命名空间.类, 程序集"), 取其静态 Instance 字段。
        /// </summary>
        public static DbProviderFactory GetFactory(string providerName)
        {
            if (string.IsNullOrEmpty(providerName))
            {
                // A missing provider name means SQL Server.
                providerName = "System.Data.SqlClient";
            }
            try
            {
                return DbProviderFactories.GetFactory(providerName);
            }
            catch (Exception ex)
            {
                // Passing false makes GetType return null instead of throwing, so an unknown name
                // reaches the descriptive error below.
                Type type = Type.GetType(providerName, false);
                if (type != null)
                {
                    FieldInfo field = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
                    if (field != null)
                    {
                        // Provider factories expose their singleton as a public static Instance
                        // field, which is read here with a null target.
                        return (DbProviderFactory)field.GetValue(null);
                    }
                }
                // The original lookup failure is kept as the inner exception.
                throw new ConfigurationErrorsException("找不到数据库提供程序: " + providerName, ex);
            }
        }

        /// <summary>
        /// 连接字符串: 含 "=" 的作连接字符串本身; 空值取 appSettings[defaultKey];
        /// 否则作名称, 先查 connectionStrings, 再查 appSettings。
        /// </summary>
        public static string GetConnectionString(string connection, string defaultKey)
        {
            // Whitespace-only input counts as empty, so "  " also falls back to the default key.
            if (string.IsNullOrEmpty(connection) || connection.Trim().Length == 0)
            {
                return AppSetting(defaultKey) ?? "";
            }
            // Example: "Data Source=.;Initial Catalog=X" contains '=', so it is returned as is and
            // is never looked up as a name.
            if (connection.IndexOf('=') >= 0)
            {
                return connection;
            }
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[connection];
            if (setting != null)
            {
                return setting.ConnectionString;
            }
            // Example: "Main" is looked up in connectionStrings["Main"], then appSettings["Main"],
            // then appSettings[defaultKey], and finally "".
            return AppSetting(connection) ?? AppSetting(defaultKey) ?? "";
        }
    }
}
