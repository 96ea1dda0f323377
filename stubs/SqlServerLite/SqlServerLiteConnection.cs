// 替身 (stand-in): 代替 SQL Server (System.Data.SqlClient) 的 ADO.NET 提供程序, 不是本产品的代码。
// 代码发出的 T-SQL 改写后在一个 SQLite 文件上执行 (Mono.Data.Sqlite)。
// Web.config: <DbProviderFactories><add name="SqlServerLite" invariant="SqlServerLite" description="SQL Server 替身 (SQLite)"
//             type="SqlServerLite.SqlServerLiteFactory, Stubs" /></DbProviderFactories>
// 连接字符串: "Data Source=<.db 文件路径>" (可用 |DataDirectory|, 相对路径相对网站根目录; 其它 SQL Server 键忽略)。
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace SqlServerLite
{
    public sealed class SqlServerLiteFactory : DbProviderFactory
    {
        public static readonly SqlServerLiteFactory Instance = new SqlServerLiteFactory();

        public override DbConnection CreateConnection() { return new SqlServerLiteConnection(); }
        public override DbCommand CreateCommand() { return new SqlServerLiteCommand(); }
        public override DbParameter CreateParameter() { return new SqlServerLiteParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new SqlServerLiteDataAdapter(); }
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new DbConnectionStringBuilder(); }
    }

    public sealed class SqlServerLiteConnection : DbConnection
    {
        string connectionString = "";
        SqliteConnection inner;
        internal SqlServerLiteTransaction CurrentTransaction;

        static SqlServerLiteConnection() { TSqlFunctions.Register(); }

        public SqlServerLiteConnection() { }
        public SqlServerLiteConnection(string connectionString) { ConnectionString = connectionString; }

        internal SqliteConnection Inner
        {
            get
            {
                if (inner == null || inner.State != ConnectionState.Open) throw new InvalidOperationException("SqlServerLite: 连接没有打开");
                return inner;
            }
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        /// <summary>连接字符串里的 .db 文件路径</summary>
        public override string DataSource
        {
            // Gives the database file path, whereas SqlConnection.DataSource gives the server
            // name.
            get
            {
                var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object v = null;
                foreach (string key in new[] { "Data Source", "DataSource", "Server", "AttachDbFilename", "Filename" })
                    if (b.TryGetValue(key, out v) && v != null && v.ToString().Length > 0) break;
                string path = v == null ? "" : v.ToString();
                if (path.Contains("|DataDirectory|"))
                {
                    string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                    path = path.Replace("|DataDirectory|", dir.TrimEnd('/', '\\') + Path.DirectorySeparatorChar);
                }
                if (path.Length > 0 && path != ":memory:" && !Path.IsPathRooted(path)) path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
                return path;
            }
        }

        public override string Database { get { return Path.GetFileNameWithoutExtension(DataSource); } }
        /// <summary>
        /// A fixed string here; SqlConnection reports the server's version and throws when closed.
        /// </summary>
        public override string ServerVersion { get { return "11.00.0000 (SqlServerLite)"; } }
        public override ConnectionState State { get { return inner == null ? ConnectionState.Closed : inner.State; } }
        /// <summary>
        /// Always 30 regardless of Connect Timeout; SqlConnection reads it from the connection
        /// string, 15 by default.
        /// </summary>
        public override int ConnectionTimeout { get { return 30; } }
        /// <summary>
        /// Does nothing here, unlike SqlConnection.ChangeDatabase, which switches databases.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { }

        public override void Open()
        {
            // Opening an open connection returns quietly here; SqlConnection throws
            // InvalidOperationException.
            if (State == ConnectionState.Open) return;
            string path = DataSource;
            if (path.Length == 0) throw new InvalidOperationException("SqlServerLite: 连接字符串没有 Data Source");
            inner = new SqliteConnection("Data Source=" + path + ";Version=3;");
            inner.Open();
            using (var cmd = inner.CreateCommand())
            {
                cmd.CommandText = "PRAGMA busy_timeout = 30000; PRAGMA synchronous = NORMAL;";
                cmd.ExecuteNonQuery();
            }
        }

        public override void Close()
        {
            if (CurrentTransaction != null) { CurrentTransaction.Dispose(); CurrentTransaction = null; }
            if (inner != null) { inner.Dispose(); inner = null; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level is only recorded, not applied, and a pending transaction is
            // replaced rather than refused as SqlConnection does with parallel transactions.
            CurrentTransaction = new SqlServerLiteTransaction(this, Inner.BeginTransaction(), isolationLevel);
            return CurrentTransaction;
        }

        protected override DbCommand CreateDbCommand() { return new SqlServerLiteCommand { Connection = this }; }

        public override DataTable GetSchema() { return Inner.GetSchema(); }
        public override DataTable GetSchema(string collectionName) { return Inner.GetSchema(collectionName); }
        public override DataTable GetSchema(string collectionName, string[] restrictionValues) { return Inner.GetSchema(collectionName, restrictionValues); }
    }

    public sealed class SqlServerLiteTransaction : DbTransaction
    {
        readonly SqlServerLiteConnection connection;
        readonly IsolationLevel level;
        internal SqliteTransaction Inner;

        internal SqlServerLiteTransaction(SqlServerLiteConnection connection, SqliteTransaction inner, IsolationLevel level)
        {
            this.connection = connection; Inner = inner; this.level = level;
        }

        protected override DbConnection DbConnection { get { return Inner == null ? null : connection; } }
        public override IsolationLevel IsolationLevel { get { return level; } }
        /// <summary>
        /// A second Commit or Rollback meets a null Inner here instead of SqlTransaction's
        /// completed-transaction InvalidOperationException.
        /// </summary>
        public override void Commit() { Inner.Commit(); Done(); }
        public override void Rollback() { Inner.Rollback(); Done(); }

        void Done()
        {
            Inner.Dispose(); Inner = null;
            if (connection.CurrentTransaction == this) connection.CurrentTransaction = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null) { Inner.Dispose(); Inner = null; if (connection.CurrentTransaction == this) connection.CurrentTransaction = null; }
            base.Dispose(disposing);
        }
    }
}
