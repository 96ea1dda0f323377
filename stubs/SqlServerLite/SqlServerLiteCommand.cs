// 替身 (stand-in): 代替 SQL Server 的 ADO.NET 提供程序 SqlServerLite 的命令和参数, 不是本产品的代码。
// 一条命令可含多条语句 (可无 ;), IF/ELSE, DECLARE/SET 变量, 表变量; 每条改写后依次在 SQLite 上执行。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace SqlServerLite
{
    public sealed class SqlServerLiteCommand : DbCommand
    {
        readonly SqlServerLiteParameterCollection parameters = new SqlServerLiteParameterCollection();
        SqlServerLiteConnection connection;

        public SqlServerLiteCommand() { CommandTimeout = 30; CommandType = CommandType.Text; }
        public SqlServerLiteCommand(string text, SqlServerLiteConnection connection) : this() { CommandText = text; this.connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (SqlServerLiteConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }
        public new SqlServerLiteParameterCollection Parameters { get { return parameters; } }

        /// <summary>
        /// Cancel and Prepare do nothing here, while SqlCommand asks the server to stop or to
        /// prepare the command.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlServerLiteParameter(); }

        internal Executor Start()
        {
            if (connection == null) throw new InvalidOperationException("SqlServerLite: 命令没有连接");
            // Stored procedures are refused here, whereas SqlCommand runs them by name.
            if (CommandType == CommandType.StoredProcedure) throw new NotSupportedException("SqlServerLite: 不支持存储过程 " + CommandText);
            return new Executor(this, connection, TSqlBatch.Parse(CommandText ?? ""));
        }

        public override int ExecuteNonQuery()
        {
            var ex = Start();
            foreach (var r in ex.Run()) r.Dispose();
            return ex.RecordsAffected;
        }

        public override object ExecuteScalar()
        {
            using (var r = ExecuteDbDataReader(CommandBehavior.Default))
            {
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlServerLiteDataReader(Start(), behavior, connection);
        }

        /// <summary>按名字取参数值 (不分大小写, @ 可有可无)</summary>
        internal bool TryGetParameter(string name, out object value)
        {
            // Only Value is read; Output parameters are never filled in afterwards, unlike with
            // SqlCommand.
            string bare = name.TrimStart('@', ':', '?');
            foreach (DbParameter p in parameters)
            {
                if (string.Equals((p.ParameterName ?? "").TrimStart('@', ':', '?'), bare, StringComparison.OrdinalIgnoreCase))
                {
                    value = p.Value; return true;
                }
            }
            value = null; return false;
        }
    }

    /// <summary>一条语句的结果集 (SQLite 命令和它的读取器)</summary>
    internal sealed class StmtResult : IDisposable
    {
        public SqliteCommand Command;
        public SqliteDataReader Reader;
        public void Dispose() { Reader.Dispose(); Command.Dispose(); }
    }

    /// <summary>依次执行一批改写好的语句, 逐个交出有列的结果集</summary>
    internal sealed class Executor
    {
        readonly SqlServerLiteCommand command;
        readonly SqlServerLiteConnection connection;
        readonly List<TNode> nodes;
        readonly Dictionary<string, object> vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public int RecordsAffected = -1;

        public Executor(SqlServerLiteCommand command, SqlServerLiteConnection connection, List<TNode> nodes)
        {
            this.command = command; this.connection = connection; this.nodes = nodes;
        }

        public IEnumerable<StmtResult> Run() { return Run(nodes); }

        IEnumerable<StmtResult> Run(List<TNode> list)
        {
            foreach (var n in list)
            {
                var sql = n as SqlNode;
                if (sql != null)
                {
                    var r = Exec(sql);
                    if (r.Reader.FieldCount > 0) { yield return r; continue; }
                    int changed = r.Reader.RecordsAffected;
                    r.Dispose();
                    if (changed >= 0 && IsDml(sql.Sql)) RecordsAffected = Math.Max(RecordsAffected, 0) + changed;
                    continue;
                }
                var assign = n as AssignNode;
                if (assign != null)
                {
                    if (assign.Value == null) { foreach (var v in assign.Targets) vars[v] = DBNull.Value; continue; }
                    using (var r = Exec(assign.Value))
                    {
                        while (r.Reader.Read())
                            for (int i = 0; i < assign.Targets.Count && i < r.Reader.FieldCount; i++)
                                vars[assign.Targets[i]] = SqlServerLiteParameter.ToSqlite(SqlServerLiteDataReader.SafeValue(r.Reader, i));
                    }
                    continue;
                }
                var cond = (IfNode)n;
                bool yes;
                using (var r = Exec(cond.Cond)) yes = r.Reader.Read() && Convert.ToInt64(r.Reader.GetValue(0)) != 0;
                foreach (var r in Run(yes ? cond.Then : cond.Else)) yield return r;
            }
        }

        static bool IsDml(string sql)
        {
            string s = sql.TrimStart();
            return s.StartsWith("INSERT", StringComparison.OrdinalIgnoreCase) || s.StartsWith("UPDATE", StringComparison.OrdinalIgnoreCase)
                || s.StartsWith("DELETE", StringComparison.OrdinalIgnoreCase) || s.StartsWith("REPLACE", StringComparison.OrdinalIgnoreCase);
        }

        StmtResult Exec(SqlNode node)
        {
            var cmd = connection.Inner.CreateCommand();
            try
            {
                cmd.CommandText = node.Sql;
                cmd.CommandTimeout = command.CommandTimeout;
                // The connection's open transaction is always used, whether or not it is set on
                // this command; SqlCommand throws InvalidOperationException when a pending
                // transaction is not assigned to the command.
                if (connection.CurrentTransaction != null) cmd.Transaction = connection.CurrentTransaction.Inner;
                foreach (string name in node.Vars)
                {
                    object v;
                    if (!vars.TryGetValue(name, out v))
                    {
                        // A missing parameter or a null Value binds as NULL here, where SqlCommand
                        // fails with a must-declare-variable or parameter-not-supplied error.
                        command.TryGetParameter(name, out v);
                        v = SqlServerLiteParameter.ToSqlite(v);
                    }
                    cmd.Parameters.Add(new SqliteParameter(name, v));
                }
                return new StmtResult { Command = cmd, Reader = cmd.ExecuteReader() };
            }
            catch (SqliteException ex)
            {
                cmd.Dispose();
                throw new SqlServerLiteException(ex.Message + "\nSQL: " + node.Sql, ex);
            }
        }
    }

    /// <summary>执行出错 (消息里带改写后的 SQL)</summary>
    public sealed class SqlServerLiteException : DbException
    {
        public SqlServerLiteException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class SqlServerLiteParameter : DbParameter
    {
        string name = "";
        DbType? dbType;

        public SqlServerLiteParameter() { Direction = ParameterDirection.Input; SourceVersion = DataRowVersion.Current; }

        public override DbType DbType
        {
            get { return dbType ?? (Value == null || Value is DBNull ? DbType.String : InferType(Value)); }
            set { dbType = value; }
        }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return name; } set { name = value ?? ""; } }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { dbType = null; }

        static DbType InferType(object v)
        {
            switch (Type.GetTypeCode(v.GetType()))
            {
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.Double: return DbType.Double;
                default: return v is Guid ? DbType.Guid : v is byte[] ? DbType.Binary : DbType.String;
            }
        }

        /// <summary>.NET 值 -> SQLite 存放的值: 日期为 'yyyy-MM-dd HH:mm:ss' 文本, bool 为 1/0, 像日期的字符串补齐</summary>
        internal static object ToSqlite(object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is DateTime) return ((DateTime)v).ToString(TSqlFunctions.DateFormat, CultureInfo.InvariantCulture);
            // The offset is dropped after conversion to local time, whereas SQL Server's
            // datetimeoffset keeps it.
            if (v is DateTimeOffset) return ((DateTimeOffset)v).LocalDateTime.ToString(TSqlFunctions.DateFormat, CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is string) return TSqlLexer.NormalizeDate((string)v) ?? v;
            if (v is byte[]) return v;
            if (v is Enum) return Convert.ToInt64(v);
            // decimal is stored as double, losing precision that SQL Server's exact decimal keeps.
            if (v is decimal || v is float || v is double) return Convert.ToDouble(v);
            if (v is int || v is long || v is short || v is byte || v is sbyte || v is uint || v is ushort || v is ulong) return Convert.ToInt64(v);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }

    public sealed class SqlServerLiteParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> list = new List<DbParameter>();

        /// <summary>
        /// Null, or a parameter already held by another collection, is accepted here, which
        /// SqlParameterCollection rejects.
        /// </summary>
        public override int Add(object value) { list.Add((DbParameter)value); return list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { list.Clear(); }
        public override bool Contains(object value) { return list.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        public override int Count { get { return list.Count; } }
        public override IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return list[index]; }
        /// <summary>
        /// An unknown name gives null here; SqlParameterCollection throws IndexOutOfRangeException.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName) { int i = IndexOf(parameterName); return i < 0 ? null : list[i]; }
        public override int IndexOf(object value) { return list.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName)
        {
            string bare = (parameterName ?? "").TrimStart('@');
            return list.FindIndex(p => string.Equals((p.ParameterName ?? "").TrimStart('@'), bare, StringComparison.OrdinalIgnoreCase));
        }
        public override void Insert(int index, object value) { list.Insert(index, (DbParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { list.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { list.RemoveAt(index); }
        /// <summary>
        /// An unknown name is ignored here, while SqlParameterCollection.RemoveAt throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string parameterName) { int i = IndexOf(parameterName); if (i >= 0) list.RemoveAt(i); }
        protected override void SetParameter(int index, DbParameter value) { list[index] = value; }
        /// <summary>
        /// Setting an unknown name appends the parameter here; SqlParameterCollection throws
        /// IndexOutOfRangeException instead.
        /// </summary>
        protected override void SetParameter(string parameterName, DbParameter value) { int i = IndexOf(parameterName); if (i >= 0) list[i] = value; else list.Add(value); }
        public override object SyncRoot { get { return list; } }
    }
}
