/*
 * Runs SQL through whatever ADO.NET provider DbFactory resolves, so subclasses only override
 * parameter naming, SQL rewriting, name quoting and the row-number alias. Single commands go
 * through Run and multi-step work goes through RunInTransaction. Both check the shared transaction
 * and tranConnection fields: after CreateConnTransaction, all work uses that one connection and
 * stays uncommitted until SubmitTransaction or RollBackTransaction, and otherwise each call opens
 * and closes its own connection. Paging, table helpers and imports build SQL on top of these,
 * quoting names through QuoteName and passing values only as parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using RM.Common.DotNetCode;
using RM.DataBase.Base.Factory;
using RM.DataBase.Model;

namespace RM.DataBase.DataBase
{
    /// <summary>
    /// IDbHelper 的实现, 与提供程序无关: 连接经 DbProviderFactories 取得。
    /// SqlServerHelper / OracleHelper 只定提供程序名、参数和名称写法。
    /// </summary>
    public abstract class DbHelper : IDbHelper
    {
        /// <summary>
        /// The factory is resolved once in the constructor, so a bad provider name fails when the
        /// object is created rather than on the first query.
        /// </summary>
        private readonly DbProviderFactory factory;
        private readonly string connectionString;
        /// <summary>
        /// Set together by CreateConnTransaction and cleared together by EndTransaction. While
        /// transaction is non-null, tranConnection is open and owned by this object.
        /// </summary>
        private DbConnection tranConnection;
        private DbTransaction transaction;

        /// <param name="connectionString">连接字符串</param>
        /// <param name="providerName">提供程序固定名称或工厂类型名</param>
        protected DbHelper(string connectionString, string providerName)
        {
            this.factory = DbFactory.GetFactory(providerName);
            this.connectionString = connectionString;
        }

        #region 提供程序差异
        /// <summary>参数名 (SqlParam 的 "@Name" 转成提供程序的写法)</summary>
        protected virtual string ParamName(string name)
        {
            // Example: "Name" becomes "@Name" and " @Id " becomes "@Id".
            name = (name ?? "").Trim();
            return name.StartsWith("@") ? name : "@" + name;
        }

        /// <summary>发送前改写 SQL (SQL Server 不改)</summary>
        protected virtual string PrepareSql(string sql)
        {
            return sql;
        }

        /// <summary>表名/列名加界定符, 只许字母数字下划线 (可带架构名)</summary>
        protected virtual string QuoteName(string name)
        {
            // Example: "dbo.Users" and "[dbo].[Users]" both become "[dbo].[Users]".
            string[] parts = CheckName(name).Split('.');
            return "[" + string.Join("].[", parts) + "]";
        }

        /// <summary>分页行号列的别名</summary>
        protected virtual string RowNumAlias
        {
            // Appears unquoted in the outer paging query's select list, WHERE and ORDER BY, so an
            // override must return a name that is valid without delimiters.
            get { return "rowNum"; }
        }

        protected static string CheckName(string name)
        {
            // Existing brackets are removed so that already quoted input passes. Spaces, quotes,
            // semicolons or any other character outside word characters and dots raise
            // ArgumentException, so only names that pass this check are concatenated into SQL.
            name = (name ?? "").Trim().Replace("[", "").Replace("]", "");
            if (!Regex.IsMatch(name, @"^\w+(\.\w+)*$"))
            {
                throw new ArgumentException("不合法的表名或列名: " + name);
            }
            return name;
        }
        #endregion

        #region 连接、命令
        private DbConnection OpenConnection()
        {
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = connectionString;
            // The connection is returned open; whoever called this disposes it.
            conn.Open();
            return conn;
        }

        private DbCommand NewCommand(DbConnection conn, DbTransaction tran, string sql, SqlParam[] param)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = PrepareSql(sql);
            cmd.Transaction = tran;
            if (param != null)
            {
                // Names are compared after ParamName and without case, so "Id" and "@ID" count as
                // one parameter and only the first is added.
                HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (SqlParam p in param)
                {
                    // Null entries are skipped.
                    if (p == null || !names.Add(ParamName(p.FieldName))) continue;
                    DbParameter dp = cmd.CreateParameter();
                    dp.ParameterName = ParamName(p.FieldName);
                    // Without an explicit DbType, the provider infers the type from the value.
                    if (p.DbType.HasValue) dp.DbType = p.DbType.Value;
                    // A null value is sent as DBNull.Value, which is how ADO.NET passes SQL NULL.
                    dp.Value = p.FieldValue ?? DBNull.Value;
                    cmd.Parameters.Add(dp);
                }
            }
            return cmd;
        }

        /// <summary>用一条命令做事: 有打开的事务时在事务里, 否则新开连接用完即关</summary>
        private T Run<T>(string sql, SqlParam[] param, Func<DbCommand, T> action)
        {
            // Inside an open transaction the command must use the transaction's connection;
            // otherwise a fresh connection is opened for this one command.
            DbConnection conn = transaction != null ? tranConnection : OpenConnection();
            try
            {
                using (DbCommand cmd = NewCommand(conn, transaction, sql, param))
                {
                    return action(cmd);
                }
            }
            catch (Exception ex)
            {
                Log(sql, ex);
                // The error is logged here and then rethrown with its original stack, so the
                // caller still sees the exception.
                throw;
            }
            finally
            {
                // Only a connection opened by this call is disposed; the transaction's connection
                // stays open for later calls.
                if (transaction == null) conn.Dispose();
            }
        }

        /// <summary>在事务里做事: 已有打开的事务就用它 (由调用方提交), 否则自开自提交, 出错回滚</summary>
        private bool RunInTransaction(Action<DbConnection, DbTransaction> action, string what)
        {
            // With an outer transaction nothing is committed or rolled back here. A failure is
            // logged and returns false, and the caller decides whether to roll back.
            if (transaction != null)
            {
                try
                {
                    action(tranConnection, transaction);
                    return true;
                }
                catch (Exception ex)
                {
                    Log(what, ex);
                    return false;
                }
            }
            using (DbConnection conn = OpenConnection())
            using (DbTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    action(conn, tran);
                    tran.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    Log(what, ex);
                    // Errors from the rollback are swallowed so the method still returns false
                    // instead of throwing a second exception.
                    try { tran.Rollback(); } catch (Exception) { }
                    return false;
                }
            }
        }

        private static void Log(string sql, Exception ex)
        {
            // Writes to standard error with a local timestamp. For batch and import work the
            // second argument is a label, not SQL.
            Console.Error.WriteLine("[RM.DataBase] " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex.Message + "\n  SQL: " + sql);
        }

        private static string Text(StringBuilder sql)
        {
            return sql == null ? "" : sql.ToString();
        }
        #endregion

        #region 读结果
        private static DataSet ReadDataSet(DbDataReader reader)
        {
            DataSet ds = new DataSet();
            do
            {
                // Result sets without columns, for example from an INSERT inside a batch, are
                // skipped and do not use up a name. The kept tables are named Table, Table1,
                // Table2 in order.
                if (reader.FieldCount > 0)
                {
                    ds.Tables.Add(ReadTable(reader, ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count));
                }
            } while (reader.NextResult());
            return ds;
        }

        /// <summary>读当前结果集; 列类型取提供程序给的, 值与之不符又转不了时改为 object 列</summary>
        private static DataTable ReadTable(DbDataReader reader, string name)
        {
            int n = reader.FieldCount;
            DataTable dt = new DataTable(name);
            Type[] types = new Type[n];
            for (int i = 0; i < n; i++)
            {
                // If the provider reports no field type, the column falls back to object.
                types[i] = reader.GetFieldType(i) ?? typeof(object);
            }
            // All rows are buffered before any column is created, so each column's type can be
            // settled after every one of its values has been seen.
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[n];
                reader.GetValues(values);
                rows.Add(values);
            }
            for (int i = 0; i < n; i++)
            {
                foreach (object[] values in rows)
                {
                    object v = values[i];
                    // Nulls, DBNull and values already of the reported type are left untouched.
                    if (v == null || v is DBNull || types[i].IsInstanceOfType(v)) continue;
                    try
                    {
                        // Conversion uses the invariant culture, so a string such as "1.5" in a
                        // double column converts the same way under any server locale.
                        values[i] = Convert.ChangeType(v, types[i], CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // The first value that cannot be converted turns the whole column into
                        // object and stops further conversion. Values already converted keep their
                        // new type.
                        types[i] = typeof(object);
                        break;
                    }
                }
                string colName = reader.GetName(i);
                if (string.IsNullOrEmpty(colName)) colName = "Column" + (i + 1);
                string unique = colName;
                // Example: two columns named "Id" become "Id" and "Id1", and an unnamed third
                // column becomes "Column3".
                for (int k = 1; dt.Columns.Contains(unique); k++) unique = colName + k;
                dt.Columns.Add(unique, types[i]);
            }
            dt.BeginLoadData();
            foreach (object[] values in rows)
            {
                // Passing true accepts changes, so the loaded rows come back in the Unchanged
                // state.
                dt.LoadDataRow(values, true);
            }
            dt.EndLoadData();
            return dt;
        }
        #endregion

        #region 执行 SQL
        public int ExecuteBySql(StringBuilder sql)
        {
            return ExecuteBySql(sql, null);
        }

        public int ExecuteBySql(StringBuilder sql, SqlParam[] param)
        {
            return Run(Text(sql), param, cmd => cmd.ExecuteNonQuery());
        }

        public int BatchExecuteBySql(StringBuilder[] sqls, object[] param)
        {
            int total = 0;
            bool ok = RunInTransaction((conn, tran) =>
            {
                for (int i = 0; i < sqls.Length; i++)
                {
                    // Null or empty statements are skipped, but i still advances, so param[i]
                    // stays paired with sqls[i].
                    if (sqls[i] == null || sqls[i].Length == 0) continue;
                    // If the entry is missing or is not a SqlParam[], the statement runs without
                    // parameters.
                    SqlParam[] ps = param != null && i < param.Length ? param[i] as SqlParam[] : null;
                    using (DbCommand cmd = NewCommand(conn, tran, sqls[i].ToString(), ps))
                    {
                        // ExecuteNonQuery returns -1 for statements that report no row count, so
                        // negative values count as 0. Example: results 3, -1 and 2 add up to 5.
                        total += Math.Max(cmd.ExecuteNonQuery(), 0);
                    }
                }
            }, "BatchExecuteBySql");
            // On failure the whole batch is rolled back or left to the caller, and -1 separates
            // that case from a successful batch that touched 0 rows.
            return ok ? total : -1;
        }
        #endregion

        #region 查询
        public DataTable GetDataTableBySQL(StringBuilder sql)
        {
            return GetDataTableBySQL(sql, (SqlParam[])null);
        }

        public DataTable GetDataTableBySQL(StringBuilder sql, SqlParam[] param, string cacheName = "", string cacheKey = "", int cacheSeconds = 0)
        {
            DataSet ds = GetDataSetBySQL(sql, param);
            // A null DataSet (empty SQL) or one without result sets gives an empty table named
            // "Table", so callers can read Rows without a null check.
            return ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable("Table");
        }

        public DataTable GetDataTableBySQL(StringBuilder sql, string cacheName, string cacheKey = "", int cacheSeconds = 0)
        {
            return GetDataTableBySQL(sql, (SqlParam[])null);
        }

        public DataSet GetDataSetBySQL(StringBuilder sql)
        {
            return GetDataSetBySQL(sql, null);
        }

        public DataSet GetDataSetBySQL(StringBuilder sql, SqlParam[] param)
        {
            //没有语句 (调用方拼出的语句为空): 数据库不执行, 没有结果, 返回 null (调用方按 null 判断)
            if (string.IsNullOrWhiteSpace(Text(sql))) return null;
            return Run(Text(sql), param, cmd =>
            {
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    return ReadDataSet(reader);
                }
            });
        }

        public object GetObjectValue(StringBuilder sql)
        {
            return GetObjectValue(sql, (SqlParam[])null);
        }

        public object GetObjectValue(StringBuilder sql, SqlParam[] param, string cacheName = "", string cacheKey = "")
        {
            // ExecuteScalar returns null when there are no rows and DBNull when the first value is
            // SQL NULL.
            return Run(Text(sql), param, cmd => cmd.ExecuteScalar());
        }

        public object GetObjectValue(StringBuilder sql, SqlParam param)
        {
            // The single parameter is wrapped in an array, so the same duplicate-name and null
            // rules apply.
            return GetObjectValue(sql, new SqlParam[] { param });
        }

        public object GetObjectValue(StringBuilder sql, string cacheName, string cacheKey = "")
        {
            return GetObjectValue(sql, (SqlParam[])null);
        }

        public List<T> GetDataListBySQL<T>(StringBuilder sql)
        {
            return GetDataListBySQL<T>(sql, (SqlParam[])null);
        }

        public List<T> GetDataListBySQL<T>(StringBuilder sql, SqlParam[] param, string cacheName = "", string cacheKey = "", int cacheSeconds = 0)
        {
            // Rows are mapped to T by ModelConvert after the query has fully completed.
            return ModelConvert.ToList<T>(GetDataTableBySQL(sql, param));
        }

        public List<T> GetDataListBySQL<T>(StringBuilder sql, string cacheName, string cacheKey = "", int cacheSeconds = 0)
        {
            return GetDataListBySQL<T>(sql, (SqlParam[])null);
        }
        #endregion

        #region 分页
        public DataTable GetPageList(string sql, SqlParam[] param, string orderField, string orderType, int pageIndex, int pageSize, ref int count, string cacheName = "", string cacheKey = "", int cacheSeconds = 0)
        {
            // The count and the page are both built on the stripped SQL, because a derived table
            // cannot keep its own outer ORDER BY.
            string inner = StripOrderBy(sql);
            // The count runs as a separate query with the same parameters, before the page query.
            count = Convert.ToInt32(GetObjectValue(new StringBuilder("SELECT COUNT(1) FROM (" + inner + ") t"), param));
            if (pageIndex < 1) pageIndex = 1;
            // A pageSize of zero or less means one page with every row, and it is at least 1 so
            // that end is never below start.
            if (pageSize <= 0) pageSize = Math.Max(count, 1);
            // Example: pageIndex 3 and pageSize 20 give rows 41 to 60. The long type keeps large
            // page numbers from overflowing int.
            long start = (long)(pageIndex - 1) * pageSize + 1;
            long end = start + pageSize - 1;
            StringBuilder page = new StringBuilder();
            page.Append("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY ").Append(OrderBy(orderField, orderType));
            // The inner query is aliased t and the numbered query p, so the sort column must be a
            // column name visible in t.
            page.Append(") AS ").Append(RowNumAlias).Append(", t.* FROM (").Append(inner).Append(") t) p");
            page.Append(" WHERE ").Append(RowNumAlias).Append(" BETWEEN ").Append(start).Append(" AND ").Append(end);
            page.Append(" ORDER BY ").Append(RowNumAlias);
            // The same parameters are passed again because the inner SQL still references them.
            return GetDataTableBySQL(page, param);
        }

        public List<T> GetPageList<T>(string sql, SqlParam[] param, string orderField, string orderType, int pageIndex, int pageSize, ref int count, string cacheName = "", string cacheKey = "", int cacheSeconds = 0)
        {
            return ModelConvert.ToList<T>(GetPageList(sql, param, orderField, orderType, pageIndex, pageSize, ref count));
        }

        /// <summary>排序: 单个 "表.列" 只留列名 (外层只认得列名); 空时不排序</summary>
        private static string OrderBy(string orderField, string orderType)
        {
            string field = (orderField ?? "").Trim();
            // ROW_NUMBER requires an ORDER BY, so a constant subquery fills that place and the row
            // order is left to the database.
            if (field.Length == 0) return "(SELECT 0)";
            Match m = Regex.Match(field, @"^[\w\[\]]+\.([\w\[\]]+)$");
            // Example: "u.Name" becomes "Name" and "[u].[Name]" becomes "[Name]", because the
            // outer query only sees t's column names.
            if (m.Success) field = m.Groups[1].Value;
            // Expressions, commas and function calls fail here, so only a single column can be
            // used for sorting.
            if (!Regex.IsMatch(field, @"^[\w\[\]]+$")) throw new ArgumentException("不合法的排序列: " + field);
            string type = (orderType ?? "").Trim();
            // Anything other than asc or desc, in any case, is dropped, so "Name" is then sorted
            // in the database's default ascending order.
            if (!Regex.IsMatch(type, @"^(?i:asc|desc)?$")) type = "";
            return (field + " " + type).Trim();
        }

        /// <summary>去掉末尾的分号和最外层的 ORDER BY (派生表里不许有, 排序由分页决定); 带 TOP 的不去</summary>
        private static string StripOrderBy(string sql)
        {
            sql = (sql ?? "").Trim().TrimEnd(';').Trim();
            // Queries starting with TOP keep their ORDER BY, because it decides which rows TOP
            // returns and SQL Server allows it in a derived table in that case.
            if (Regex.IsMatch(sql, @"^select\s+(distinct\s+)?top\b", RegexOptions.IgnoreCase)) return sql;
            int depth = 0, last = -1;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                // Quoted strings and bracketed or double-quoted names are jumped over whole, so
                // text such as 'order by' inside them is not matched. An unclosed quote ends the
                // scan.
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    i = sql.IndexOf(close, i + 1);
                    if (i < 0) break;
                }
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && (c == 'o' || c == 'O') && (i == 0 || !IsWordChar(sql[i - 1]))
                    && Regex.IsMatch(sql.Substring(i, Math.Min(20, sql.Length - i)), @"^order\s+by\b", RegexOptions.IgnoreCase))
                {
                    // Only an ORDER BY at parenthesis depth 0, starting a word, is recorded; ones
                    // inside subqueries or OVER() are ignored. The last match wins, so "SELECT a
                    // FROM t ORDER BY a" becomes "SELECT a FROM t".
                    last = i;
                }
            }
            // A match at position 0 would leave nothing before it, so in that case the SQL is
            // returned unchanged.
            return last > 0 ? sql.Substring(0, last).Trim() : sql;
        }

        private static bool IsWordChar(char c)
        {
            // '@' counts as a word character, so a variable such as @order is not taken for the
            // keyword.
            return char.IsLetterOrDigit(c) || c == '_' || c == '@';
        }
        #endregion

        #region 按表操作
        /// <summary>表的列名和类型 (列名不分大小写)</summary>
        private Dictionary<string, KeyValuePair<string, Type>> GetColumns(string tableName)
        {
            // WHERE 1=0 returns no rows but still yields every column name and the type ReadTable
            // derived for it.
            DataTable dt = GetDataTableBySQL(new StringBuilder("SELECT * FROM " + QuoteName(tableName) + " WHERE 1=0"));
            Dictionary<string, KeyValuePair<string, Type>> cols = new Dictionary<string, KeyValuePair<string, Type>>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn c in dt.Columns)
            {
                cols[c.ColumnName] = new KeyValuePair<string, Type>(c.ColumnName, c.DataType);
            }
            return cols;
        }

        public Hashtable GetHashtableById(string tableName, string pkName, string pkVal)
        {
            Hashtable ht = new Hashtable(StringComparer.OrdinalIgnoreCase);
            // The key value is sent as a string parameter and only the two names are concatenated,
            // after QuoteName has checked them.
            StringBuilder sql = new StringBuilder("SELECT * FROM " + QuoteName(tableName) + " WHERE " + QuoteName(pkName) + "=@pkVal");
            DataTable dt = GetDataTableBySQL(sql, new SqlParam[] { new SqlParam("@pkVal", pkVal) });
            // Only the first matching row is copied; with no match the empty Hashtable is
            // returned.
            if (dt.Rows.Count > 0)
            {
                foreach (DataColumn c in dt.Columns)
                {
                    ht[c.ColumnName] = dt.Rows[0][c];
                }
            }
            return ht;
        }

        public bool Submit_AddOrEdit(string tableName, string pkName, string pkVal, Hashtable ht)
        {
            // A null or empty pkVal means insert; any other value means update.
            bool add = string.IsNullOrEmpty(pkVal);
            Dictionary<string, KeyValuePair<string, Type>> cols = GetColumns(tableName);
            List<SqlParam> param = new List<SqlParam>();
            List<string> names = new List<string>();
            foreach (DictionaryEntry e in ht)
            {
                KeyValuePair<string, Type> col;
                // Keys are trimmed and matched to table columns without case. Keys with no
                // matching column are dropped silently, and the table's own spelling of the name
                // is used.
                if (!cols.TryGetValue(Convert.ToString(e.Key).Trim(), out col)) continue;
                // On update the key column is left out of SET. On insert it is kept, so a key
                // supplied by the caller is written.
                if (!add && string.Equals(col.Key, pkName, StringComparison.OrdinalIgnoreCase)) continue;
                object value = e.Value;
                // 空字符串写进非字符列时作 NULL
                if (value is string && ((string)value).Trim().Length == 0 && col.Value != typeof(string) && col.Value != typeof(object))
                {
                    // Example: " " sent to an int or DateTime column becomes NULL, while a string
                    // or object column keeps the blank value.
                    value = null;
                }
                names.Add(col.Key);
                // Names and parameters are appended together, so names[i] always pairs with @pi
                // whatever order the Hashtable enumerates in.
                param.Add(new SqlParam("@p" + param.Count, value));
            }
            // If no key matched a column, no SQL runs and the result is false.
            if (names.Count == 0) return false;
            StringBuilder sql = new StringBuilder();
            if (add)
            {
                sql.Append("INSERT INTO ").Append(QuoteName(tableName)).Append(" (");
                for (int i = 0; i < names.Count; i++) sql.Append(i > 0 ? "," : "").Append(QuoteName(names[i]));
                sql.Append(") VALUES (");
                for (int i = 0; i < names.Count; i++) sql.Append(i > 0 ? "," : "").Append("@p" + i);
                sql.Append(")");
            }
            else
            {
                sql.Append("UPDATE ").Append(QuoteName(tableName)).Append(" SET ");
                for (int i = 0; i < names.Count; i++) sql.Append(i > 0 ? "," : "").Append(QuoteName(names[i])).Append("=@p" + i);
                sql.Append(" WHERE ").Append(QuoteName(pkName)).Append("=@pkVal");
                param.Add(new SqlParam("@pkVal", pkVal));
            }
            // True only when at least one row was affected, so an update with an unknown key
            // returns false.
            return ExecuteBySql(sql, param.ToArray()) > 0;
        }

        public int IsExist(string tableName, string pkName, string pkVal)
        {
            StringBuilder sql = new StringBuilder("SELECT COUNT(1) FROM " + QuoteName(tableName) + " WHERE " + QuoteName(pkName) + "=@pkVal");
            // COUNT(1) always returns one row, so the scalar is never null.
            return Convert.ToInt32(GetObjectValue(sql, new SqlParam[] { new SqlParam("@pkVal", pkVal) }));
        }

        public IList<string> IsExist(string tableName, string pkName, string pkVal, string columnName)
        {
            StringBuilder sql = new StringBuilder("SELECT " + QuoteName(columnName) + " FROM " + QuoteName(tableName) + " WHERE " + QuoteName(pkName) + "=@pkVal");
            List<string> list = new List<string>();
            foreach (DataRow row in GetDataTableBySQL(sql, new SqlParam[] { new SqlParam("@pkVal", pkVal) }).Rows)
            {
                // SQL NULL values come back as "" through Convert.ToString.
                list.Add(Convert.ToString(row[0]));
            }
            return list;
        }

        public int DeleteData(string tableName, string pkName, string pkVal)
        {
            return BatchDeleteData(tableName, pkName, new object[] { pkVal });
        }

        public int BatchDeleteData(string tableName, string pkName, object[] pkValues)
        {
            // Null or empty input returns 0 without touching the database.
            if (pkValues == null || pkValues.Length == 0) return 0;
            StringBuilder sql = new StringBuilder("DELETE FROM " + QuoteName(tableName) + " WHERE " + QuoteName(pkName) + " IN (");
            SqlParam[] param = new SqlParam[pkValues.Length];
            for (int i = 0; i < pkValues.Length; i++)
            {
                // Example: three keys produce "IN (@id0,@id1,@id2)", with one parameter for each
                // key.
                sql.Append(i > 0 ? "," : "").Append("@id" + i);
                param[i] = new SqlParam("@id" + i, pkValues[i]);
            }
            sql.Append(")");
            return ExecuteBySql(sql, param);
        }
        #endregion

        #region 批量导入和事务
        public bool SqlBulkCopyImport(DataTable dt)
        {
            // The label includes the table name so a logged failure shows which import failed.
            return RunInTransaction((conn, tran) => Import(conn, tran, dt), "SqlBulkCopyImport " + (dt == null ? "" : dt.TableName));
        }

        /// <summary>在 CreateConnTransaction 开的事务里导入 (RunInTransaction 用已开的事务, 由调用方提交或回滚)</summary>
        public bool SqlBulkCopyImportByTransaction(DataTable dt)
        {
            // Behaves exactly like SqlBulkCopyImport; whether the caller's transaction is used
            // depends only on whether CreateConnTransaction was called first.
            return SqlBulkCopyImport(dt);
        }

        /// <summary>逐行 INSERT: 只写表里有的列 (按列名)</summary>
        private void Import(DbConnection conn, DbTransaction tran, DataTable dt)
        {
            // A null or empty table inserts nothing and still counts as success.
            if (dt == null || dt.Rows.Count == 0) return;
            List<DataColumn> columns = new List<DataColumn>();
            List<string> names = new List<string>();
            // The schema query runs on the same connection and transaction, and its reader is
            // closed before the inserts start.
            using (DbCommand cmd = NewCommand(conn, tran, "SELECT * FROM " + QuoteName(dt.TableName) + " WHERE 1=0", null))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Table columns with no DataTable column of that name are skipped, and
                    // DataTable columns missing from the table are never read.
                    DataColumn col = dt.Columns[reader.GetName(i)];
                    if (col != null) { columns.Add(col); names.Add(reader.GetName(i)); }
                }
            }
            // This exception reaches RunInTransaction, which logs it and returns false.
            if (columns.Count == 0) throw new DataException("DataTable 与表 " + dt.TableName + " 没有同名的列");
            StringBuilder sql = new StringBuilder("INSERT INTO " + QuoteName(dt.TableName) + " (");
            for (int i = 0; i < names.Count; i++) sql.Append(i > 0 ? "," : "").Append(QuoteName(names[i]));
            sql.Append(") VALUES (");
            // The INSERT text is built once and reused for every row, with @ci paired to
            // columns[i].
            for (int i = 0; i < names.Count; i++) sql.Append(i > 0 ? "," : "").Append("@c" + i);
            sql.Append(")");
            foreach (DataRow row in dt.Rows)
            {
                // Rows marked Deleted are skipped because their current values cannot be read.
                if (row.RowState == DataRowState.Deleted) continue;
                SqlParam[] param = new SqlParam[columns.Count];
                for (int i = 0; i < columns.Count; i++) param[i] = new SqlParam("@c" + i, row[columns[i]]);
                using (DbCommand cmd = NewCommand(conn, tran, sql.ToString(), param))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public DbTransaction CreateConnTransaction()
        {
            // A second call returns the transaction already open instead of starting another.
            if (transaction == null)
            {
                tranConnection = OpenConnection();
                transaction = tranConnection.BeginTransaction();
            }
            return transaction;
        }

        public void SubmitTransaction()
        {
            EndTransaction(true);
        }

        public void RollBackTransaction()
        {
            EndTransaction(false);
        }

        private void EndTransaction(bool commit)
        {
            // Without an open transaction, both ending calls do nothing.
            if (transaction == null) return;
            try
            {
                if (commit) transaction.Commit(); else transaction.Rollback();
            }
            finally
            {
                // The fields are cleared in finally, so even when Commit or Rollback throws, later
                // calls go back to opening their own connections while the error still reaches the
                // caller.
                transaction.Dispose();
                tranConnection.Dispose();
                transaction = null;
                tranConnection = null;
            }
        }
        #endregion
    }
}
