/*
 * Supplies database access objects for the business layer. The parameterless methods read a
 * connection string from the SqlServer_RM_DB or Oacle_RM_DB app setting, while the overloads take
 * a connection string from the caller.
 */
using RM.DataBase.DataBase.SqlServer;


using RM.DataBase;

using RM.Common.DotNetConfig;



namespace GARMEREL.Busines
{
    /// <summary>

    /// 需要引用不同数据库的，继承这个基类  里面整合了通用的一些方法

    /// </summary>

    public class DataFactory

    {
        /// <summary>
        ///  默认连接配置   返回DbHelper对象
        /// </summary>
        /// <returns></returns>
        public static IDataBase SqlDataBase()
        {
            // A new instance is built on each call, so this factory caches no connection object
            // between calls.
            return new GARMEREL.Busines.SqlServerDataBase(ConfigHelper.GetAppSettings("SqlServer_RM_DB"));
        }
        /// <summary>
        /// 自定义连接字符串
        /// </summary>
        /// <param name="server">数据库连接字符</param>
        /// <returns></returns>
        public static IDataBase SqlDataBase(string server)
        {
            return new GARMEREL.Busines.SqlServerDataBase(server);
        }
        /// <summary>
        ///  Oracle

        /// </summary>

        public static IDbHelper OracleDataBase()
        {
            // Unlike the SQL Server methods, the Oracle methods return the library's OracleHelper
            // typed as IDbHelper.
            return new RM.DataBase.DataBase.Oracle.OracleHelper(ConfigHelper.GetAppSettings("Oacle_RM_DB"));
        }
        /// <summary>
        /// 自定义连接字符串
        /// </summary>
        /// <param name="server">数据库连接字符串</param>
        /// <returns></returns>
        public static IDbHelper OracleDataBase(string server)
        {
            return new RM.DataBase.DataBase.Oracle.OracleHelper(server);
        }
    }
}
