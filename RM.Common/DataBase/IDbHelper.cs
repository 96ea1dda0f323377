using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using RM.Common.DotNetCode;

namespace RM.DataBase
{
    /// <summary>
    /// 数据库操作接口 (SQL Server: SqlServerHelper, Oracle: OracleHelper)。
    /// cacheName / cacheKey / cacheSeconds 参数: 调用方传的缓存名, 这里照收, 查询总是直接读库 (改过的数据马上可见)。
    /// </summary>
    public interface IDbHelper
    {
        #region 执行 SQL
        /// <summary>执行 SQL, 返回受影响行数</summary>
        int ExecuteBySql(StringBuilder sql);
        /// <summary>执行带参数的 SQL, 返回受影响行数</summary>
        int ExecuteBySql(StringBuilder sql, SqlParam[] param);
        /// <summary>在一个事务里依次执行多条 SQL (param[i] 为第 i 条的 SqlParam[]), 返回受影响行数合计, 失败回滚返回 -1</summary>
        int BatchExecuteBySql(StringBuilder[] sqls, object[] param);
        #endregion

        #region 查询
        /// <summary>
        /// Always a table; with no result it is empty and named "Table".
        /// </summary>
        DataTable GetDataTableBySQL(StringBuilder sql);
        DataTable GetDataTableBySQL(StringBuilder sql, SqlParam[] param, string cacheName = "", string cacheKey = "", int cacheSeconds = 0);
        DataTable GetDataTableBySQL(StringBuilder sql, string cacheName, string cacheKey = "", int cacheSeconds = 0);
        /// <summary>
        /// Null when the SQL is blank; several result sets give Table, Table1, ...
        /// </summary>
        DataSet GetDataSetBySQL(StringBuilder sql);
        DataSet GetDataSetBySQL(StringBuilder sql, SqlParam[] param);
        /// <summary>第一行第一列的值 (没有行时 null)</summary>
        object GetObjectValue(StringBuilder sql);
        /// <summary>
        /// DBNull when the first value is NULL.
        /// </summary>
        object GetObjectValue(StringBuilder sql, SqlParam[] param, string cacheName = "", string cacheKey = "");
        /// <summary>
        /// A null param is skipped.
        /// </summary>
        object GetObjectValue(StringBuilder sql, SqlParam param);
        object GetObjectValue(StringBuilder sql, string cacheName, string cacheKey = "");
        /// <summary>查询结果按列名转成实体列表</summary>
        List<T> GetDataListBySQL<T>(StringBuilder sql);
        List<T> GetDataListBySQL<T>(StringBuilder sql, SqlParam[] param, string cacheName = "", string cacheKey = "", int cacheSeconds = 0);
        List<T> GetDataListBySQL<T>(StringBuilder sql, string cacheName, string cacheKey = "", int cacheSeconds = 0);
        #endregion

        #region 分页
        /// <summary>
        /// 分页查询: pageIndex 从 1 起; count 返回总行数; 结果含行号列 rowNum
        /// </summary>
        DataTable GetPageList(string sql, SqlParam[] param, string orderField, string orderType, int pageIndex, int pageSize, ref int count, string cacheName = "", string cacheKey = "", int cacheSeconds = 0);
        /// <summary>
        /// The same paging as the DataTable version; the rowNum column is used only if T has a
        /// matching member.
        /// </summary>
        List<T> GetPageList<T>(string sql, SqlParam[] param, string orderField, string orderType, int pageIndex, int pageSize, ref int count, string cacheName = "", string cacheKey = "", int cacheSeconds = 0);
        #endregion

        #region 按表操作
        /// <summary>按主键取一行, 列名为键 (不分大小写); 没有时为空表</summary>
        Hashtable GetHashtableById(string tableName, string pkName, string pkVal);
        /// <summary>pkVal 为空时新增 ht 的列, 否则按主键修改 (只取表里有的列)</summary>
        bool Submit_AddOrEdit(string tableName, string pkName, string pkVal, Hashtable ht);
        /// <summary>pkName = pkVal 的行数</summary>
        int IsExist(string tableName, string pkName, string pkVal);
        /// <summary>pkName = pkVal 的行的 columnName 列的值</summary>
        IList<string> IsExist(string tableName, string pkName, string pkVal, string columnName);
        /// <summary>
        /// Returns the number of rows deleted.
        /// </summary>
        int DeleteData(string tableName, string pkName, string pkVal);
        /// <summary>
        /// Null or empty pkValues returns 0 without a query.
        /// </summary>
        int BatchDeleteData(string tableName, string pkName, object[] pkValues);
        #endregion

        #region 批量导入和事务
        /// <summary>把 DataTable 的行 (按列名) 导入表 dt.TableName, 全部成功才提交</summary>
        bool SqlBulkCopyImport(DataTable dt);
        /// <summary>在 CreateConnTransaction 开的事务里导入 DataTable</summary>
        bool SqlBulkCopyImportByTransaction(DataTable dt);
        /// <summary>打开连接并开始事务; 提交或回滚之前, 本对象的所有操作都在这个事务里</summary>
        DbTransaction CreateConnTransaction();
        /// <summary>
        /// No-op without an open transaction; the connection is closed even if Commit fails.
        /// </summary>
        void SubmitTransaction();
        /// <summary>
        /// No-op without an open transaction; the connection is closed even if Rollback fails.
        /// </summary>
        void RollBackTransaction();
        #endregion
    }
}
