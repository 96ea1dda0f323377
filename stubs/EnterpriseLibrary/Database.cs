// 替身 (stand-in): 代替 Microsoft.Practices.EnterpriseLibrary.Data (DatabaseFactory, Database), 以及它连接的
// 外部 "T1" 学校数据库。不是微软的代码。连接经 DbProviderFactories 打开:
//   连接串: connectionStrings[名字] 或 appSettings[名字], 找不到时用 "T1";
//   提供程序: 该连接串的 providerName, 否则 appSettings "DbProviderName", 默认 System.Data.SqlClient。
// T1 库的存储过程在这里是一段 SQL (T1Procedures), 对替身库里的 T1 表执行 (表结构见 db/t1_schema.sql)。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// 按配置名创建数据库对象
    /// </summary>
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[name];
            string conn = cs != null ? cs.ConnectionString : ConfigurationManager.AppSettings[name];
            // A name with no connection string of its own falls back to the T1 entry here, while
            // Enterprise Library throws for a database name that is not configured.
            if (string.IsNullOrEmpty(conn) && name != "T1")
            {
                cs = ConfigurationManager.ConnectionStrings["T1"];
                conn = cs != null ? cs.ConnectionString : ConfigurationManager.AppSettings["T1"];
            }
            if (string.IsNullOrEmpty(conn))
                throw new ConfigurationErrorsException("没有配置数据库连接: " + name);
            string provider = cs != null && !string.IsNullOrEmpty(cs.ProviderName) ? cs.ProviderName : ConfigurationManager.AppSettings["DbProviderName"];
            if (string.IsNullOrEmpty(provider)) provider = "System.Data.SqlClient";
            return new Database(DbProviderFactories.GetFactory(provider), conn);
        }
    }

    /// <summary>
    /// 数据库: 建命令、加参数、执行
    /// </summary>
    public class Database
    {
        private readonly DbProviderFactory factory;
        private readonly string connectionString;

        public Database(DbProviderFactory factory, string connectionString)
        {
            this.factory = factory;
            this.connectionString = connectionString;
        }

        /// <summary>存储过程命令 (调用方也用它包装 SQL 文字, 再把 CommandType 设为 Text)</summary>
        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            DbCommand cmd = new StandInCommand(factory.CreateCommand());
            cmd.CommandText = storedProcedureName;
            cmd.CommandType = CommandType.StoredProcedure;
            return cmd;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter p = command.CreateParameter();
            p.ParameterName = name;
            p.DbType = dbType;
            p.Direction = ParameterDirection.Input;
            p.Value = value ?? DBNull.Value;
            command.Parameters.Add(p);
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            DataSet ds = new DataSet();
            Run(command, delegate (DbCommand c, bool last)
            {
                if (!last) { c.ExecuteNonQuery(); return; }
                using (DbDataReader r = c.ExecuteReader())
                {
                    // 列类型取各行实际值的类型 (SQLite 一列里可能有不同类型的值; 不一致时用 object)
                    List<object[]> rows = new List<object[]>();
                    while (r.Read())
                    {
                        object[] values = new object[r.FieldCount];
                        r.GetValues(values);
                        rows.Add(values);
                    }
                    DataTable t = new DataTable("Table");
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        Type type = null;
                        foreach (object[] row in rows)
                        {
                            if (row[i] == null || row[i] is DBNull) continue;
                            if (type == null) type = row[i].GetType();
                            else if (type != row[i].GetType()) { type = typeof(object); break; }
                        }
                        if (type == null)
                        {
                            try { type = r.GetFieldType(i); }
                            catch (Exception) { }
                        }
                        string col = r.GetName(i);
                        t.Columns.Add(t.Columns.Contains(col) ? col + i : col, type ?? typeof(object));
                    }
                    foreach (object[] row in rows) t.Rows.Add(row);
                    ds.Tables.Add(t);
                }
            });
            return ds;
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            int n = 0;
            Run(command, delegate (DbCommand c, bool last) { n += c.ExecuteNonQuery(); });
            return n;
        }

        public object ExecuteScalar(DbCommand command)
        {
            object v = null;
            Run(command, delegate (DbCommand c, bool last)
            {
                if (last) v = c.ExecuteScalar();
                else c.ExecuteNonQuery();
            });
            return v;
        }

        // 打开连接; T1 的存储过程换成替身的 SQL 语句, 逐句执行 (最后一句交给 last)
        private void Run(DbCommand command, Action<DbCommand, bool> step)
        {
            string[] statements;
            if (command.CommandType == CommandType.StoredProcedure)
            {
                if (!T1Procedures.Sql.TryGetValue(command.CommandText.Trim(), out statements))
                    throw new InvalidOperationException("T1 替身没有这个存储过程: " + command.CommandText);
            }
            else
            {
                statements = new[] { command.CommandText };
            }
            StandInCommand own = command as StandInCommand;
            DbCommand inner = own != null ? own.Inner : command;
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = connectionString;
                conn.Open();
                inner.Connection = conn;
                try
                {
                    for (int i = 0; i < statements.Length; i++)
                    {
                        inner.CommandText = statements[i];
                        if (inner.CommandType != CommandType.Text) inner.CommandType = CommandType.Text;
                        step(inner, i == statements.Length - 1);
                    }
                }
                finally
                {
                    inner.Connection = null;
                }
            }
        }
    }

    /// <summary>
    /// 命令: 记下调用方设的 CommandText/CommandType (提供程序不一定支持 StoredProcedure),
    /// 参数放在提供程序自己的命令里, 执行时由 Database 换成 SQL 文字
    /// </summary>
    internal class StandInCommand : DbCommand
    {
        public readonly DbCommand Inner;
        private string text;
        private CommandType type = CommandType.Text;

        public StandInCommand(DbCommand inner) { Inner = inner; }

        public override string CommandText { get { return text; } set { text = value; } }
        public override CommandType CommandType { get { return type; } set { type = value; } }
        public override int CommandTimeout { get { return Inner.CommandTimeout; } set { Inner.CommandTimeout = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return Inner.UpdatedRowSource; } set { Inner.UpdatedRowSource = value; } }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get { return Inner.Connection; } set { Inner.Connection = value; } }
        protected override DbTransaction DbTransaction { get { return Inner.Transaction; } set { Inner.Transaction = value; } }
        protected override DbParameterCollection DbParameterCollection { get { return Inner.Parameters; } }
        protected override DbParameter CreateDbParameter() { return Inner.CreateParameter(); }
        public override void Cancel() { Inner.Cancel(); }
        public override void Prepare() { }

        /// <summary>
        /// Running this command directly throws here, whereas the command returned by Enterprise
        /// Library's GetStoredProcCommand is a plain provider command that can be executed on its
        /// own, so any caller that executes it itself has to go through Database instead.
        /// </summary>
        public override int ExecuteNonQuery() { throw new NotSupportedException("请用 Database.ExecuteNonQuery"); }
        public override object ExecuteScalar() { throw new NotSupportedException("请用 Database.ExecuteScalar"); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw new NotSupportedException("请用 Database.ExecuteDataSet"); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// T1 学校库的存储过程 (替身): 过程名 -> 依次执行的 SQL, 参数与调用方相同
    /// </summary>
    internal static class T1Procedures
    {
        public static readonly Dictionary<string, string[]> Sql = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            // 学生个人信息
            { "GetStudentInfo", new[] { "SELECT * FROM STU_MemberInfo WHERE Per_Id = @stu_id" } },
            // 学生收费汇总
            { "GetStuPriceInfo", new[] {
                "SELECT m.Per_Name AS stu_name, p.stu_ys_money, p.stu_ss_money, p.stu_yh_money, p.stu_qk_money, p.stu_xf_money, p.isSettlement"
                + " FROM STU_PriceInfo p INNER JOIN STU_MemberInfo m ON m.Per_Id = p.stu_id WHERE p.stu_id = @stu_id" } },
            // 学生收费明细
            { "GetStuPriceList", new[] {
                "SELECT p_sf_type, p_note, p_money, p_ts_type, p_date, p_paytype AS typename FROM STU_PriceList"
                + " WHERE stu_id = @stu_id ORDER BY p_date" } },
            // 学生班级
            { "GetStuClasInfo", new[] {
                "SELECT c.ProductName, c.btime, c.etime, t.TeacherName, c.ClassroomName, c.ClassType AS type, c.Status AS status"
                + " FROM STU_ClassMember s INNER JOIN STU_Class c ON c.Class_Id = s.Class_Id"
                + " LEFT JOIN STU_Teacher t ON t.Teacher_Id = c.Teacher_Id WHERE s.stu_id = @stu_id ORDER BY c.btime" } },
            // 学生的班主任/老师
            { "GetTeacherInfo", new[] {
                "SELECT t.Teacher_Id, t.TeacherName, t.tel, t.photo"
                + " FROM STU_ClassMember s INNER JOIN STU_Class c ON c.Class_Id = s.Class_Id"
                + " INNER JOIN STU_Teacher t ON t.Teacher_Id = c.Teacher_Id WHERE s.stu_id = @stu_id ORDER BY c.btime DESC" } },
            // 报考科目
            { "GetStuBaoKaoList", new[] {
                "SELECT stu_id, tz_name, ks_date, ks_result, ks_address, cz_date FROM EXA_KS_INFO WHERE stu_id = @stu_id ORDER BY ks_date" } },
            // 考试成绩 (已有成绩的报考)
            { "GetStuChengJiList", new[] {
                "SELECT stu_id, tz_name, ks_date, score, ks_result, cz_date FROM EXA_KS_INFO"
                + " WHERE stu_id = @stu_id AND score IS NOT NULL ORDER BY ks_date" } },
            // 学生交费: 记一笔明细, 并更新实收与欠款
            { "proc_AddStuShouFei", new[] {
                "INSERT INTO STU_PriceList (stu_id, p_sf_type, p_note, p_money, p_ts_type, p_date, p_paytype)"
                + " VALUES (@stuid, N'学费', N'在线交费', CAST(@zmoney AS decimal(18,2)), N'已确认', getdate(), N'在线支付')",
                "UPDATE STU_PriceInfo SET stu_ss_money = stu_ss_money + CAST(@zmoney AS decimal(18,2)),"
                + " stu_qk_money = stu_qk_money - CAST(@zmoney AS decimal(18,2)) WHERE stu_id = @stuid" } },
        };
    }
}
