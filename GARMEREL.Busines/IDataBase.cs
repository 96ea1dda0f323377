using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;

namespace GARMEREL.Busines
{
    /// <summary>
    /// 业务层的数据库操作接口: 即框架的 IDbHelper (页面写作 GARMEREL.Busines.IDataBase dbaccess = DataFactory.SqlDataBase())
    /// </summary>
    public interface IDataBase : IDbHelper
    {
    }

    /// <summary>
    /// DataFactory.SqlDataBase() 返回的 SQL Server 帮助类
    /// </summary>
    public class SqlServerDataBase : SqlServerHelper, IDataBase
    {
        /// <param name="connection">连接字符串, 或 connectionStrings/appSettings 的键名; 空则用默认连接 SqlServer_RM_DB</param>
        public SqlServerDataBase(string connection)
            : base(connection)
        {
        }
    }
}
