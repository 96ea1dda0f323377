// 替身 (stand-in): 代替 SQL Server 的 ADO.NET 提供程序 SqlServerLite 的读取器和数据适配器, 不是本产品的代码。
// 读取器把一批语句的各个结果集依次交出 (NextResult), 值按列声明的类型给出 (datetime -> DateTime, int -> Int32 ...);
// decimal(p,s) 列给带 s 位小数的 decimal (45 -> 45.00)。表达式列 (没有声明类型, 如 ISNULL(SUM(Credit),0)) 的类型
// SQLite 按第一行的值定, SQL Server 按表达式定: 有表达式列的结果集先整个读出, 有一行是小数就整列为 double。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace SqlServerLite
{
    public sealed class SqlServerLiteDataReader : DbDataReader
    {
        readonly Executor executor;
        readonly IEnumerator<StmtResult> results;
        readonly CommandBehavior behavior;
        readonly SqlServerLiteConnection connection;
        StmtResult current;
        bool closed;
        Type[] types;          // 各列的类型
        int[] scales;          // decimal 列的小数位数 (不是 decimal 的为 -1)
        List<object[]> rows;   // 有表达式列时整个结果集的值
        int row;

        internal SqlServerLiteDataReader(Executor executor, CommandBehavior behavior, SqlServerLiteConnection connection)
        {
            this.executor = executor; this.behavior = behavior; this.connection = connection;
            results = executor.Run().GetEnumerator();
            try { current = results.MoveNext() ? results.Current : null; Begin(); }
            catch { Close(); throw; }
        }

        /// <summary>新结果集: 定各列类型; 有表达式列时读出全部行, 按所有行的值定表达式列的类型</summary>
        void Begin()
        {
            types = null; scales = null; rows = null; row = -1;
            if (current == null || current.Reader.FieldCount == 0) return;
            SqliteDataReader r = current.Reader;
            int n = r.FieldCount;
            types = new Type[n]; scales = new int[n];
            bool expr = false;
            for (int i = 0; i < n; i++)
            {
                string decl = r.GetDataTypeName(i);
                scales[i] = DecimalScale(decl);
                if (scales[i] >= 0) types[i] = typeof(decimal);
                else if (string.IsNullOrEmpty(decl)) expr = true;
                else types[i] = r.GetFieldType(i);
            }
            if (!expr) return;
            rows = new List<object[]>();
            while (r.Read())
            {
                object[] v = new object[n];
                for (int i = 0; i < n; i++) v[i] = types[i] == null ? SafeValue(r, i) : Value(r, i);
                rows.Add(v);
            }
            for (int i = 0; i < n; i++)
            {
                if (types[i] != null) continue;
                Type t = null;
                foreach (object[] v in rows)
                {
                    if (v[i] is DBNull) continue;
                    Type vt = v[i] is long && (long)v[i] >= int.MinValue && (long)v[i] <= int.MaxValue ? typeof(int) : v[i].GetType();
                    // For an expression such as SUM over a decimal column, the type here follows
                    // the stored values (int, long or double). SqlDataReader instead reports the
                    // type SQL Server derives from the expression, which is decimal in that case.
                    if (t == null || (t == typeof(int) && (vt == typeof(long) || vt == typeof(double))) || (t == typeof(long) && vt == typeof(double))) t = vt;
                }
                // An expression column whose rows are all NULL, or a result set with no rows,
                // reports object here, whereas SqlDataReader reports the type SQL Server derives
                // from the expression.
                types[i] = t ?? typeof(object); // 全是 NULL: 同 SQLite
                foreach (object[] v in rows)
                {
                    if (!(v[i] is DBNull) && (types[i] == typeof(int) || types[i] == typeof(long) || types[i] == typeof(double)) && v[i].GetType() != types[i])
                        v[i] = Convert.ChangeType(v[i], types[i], CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>decimal(p,s) / numeric(p,s) 的小数位数 s (没写为 0), money 为 4; 别的类型为 -1</summary>
        static int DecimalScale(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return -1;
            string d = decl.Trim().ToLowerInvariant();
            if (d == "money" || d == "smallmoney") return 4;
            if (!d.StartsWith("decimal") && !d.StartsWith("numeric")) return -1;
            int comma = d.IndexOf(','), close = d.IndexOf(')');
            int scale;
            return comma > 0 && close > comma && int.TryParse(d.Substring(comma + 1, close - comma - 1).Trim(), out scale) ? scale : 0;
        }

        /// <summary>有声明类型的列的值: decimal 列按小数位数给出 (SQLite 把 45.00 存成整数 45)</summary>
        object Value(SqliteDataReader r, int i)
        {
            object v = SafeValue(r, i);
            if (scales[i] < 0 || v is DBNull) return v;
            decimal d;
            try { d = Convert.ToDecimal(v, CultureInfo.InvariantCulture); }
            catch (FormatException) { return v; }
            return decimal.Round(d, scales[i]) + new decimal(0, 0, 0, false, (byte)scales[i]);
        }

        SqliteDataReader R
        {
            get
            {
                if (current == null) throw new InvalidOperationException("SqlServerLite: 没有结果集");
                return current.Reader;
            }
        }

        public override bool NextResult()
        {
            if (current != null) { current.Dispose(); current = null; }
            if (closed || !results.MoveNext()) return false;
            current = results.Current;
            Begin();
            return true;
        }

        public override bool Read() { return rows != null ? ++row < rows.Count : current != null && current.Reader.Read(); }

        public override void Close()
        {
            if (closed) return;
            closed = true;
            try
            {
                if (current != null) { current.Dispose(); current = null; }
                while (results.MoveNext()) results.Current.Dispose(); // 剩下的语句照样执行
                results.Dispose();
            }
            finally
            {
                if ((behavior & CommandBehavior.CloseConnection) != 0 && connection != null) connection.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override int Depth { get { return 0; } }
        public override bool IsClosed { get { return closed; } }
        public override int RecordsAffected { get { return executor.RecordsAffected; } }
        public override int FieldCount { get { return current == null ? 0 : current.Reader.FieldCount; } }
        public override bool HasRows { get { return rows != null ? rows.Count > 0 : current != null && current.Reader.HasRows; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override string GetName(int ordinal) { return R.GetName(ordinal); }
        public override string GetDataTypeName(int ordinal) { return R.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return types != null ? types[ordinal] : R.GetFieldType(ordinal); }
        public override DataTable GetSchemaTable() { return R.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, (behavior & CommandBehavior.CloseConnection) != 0); }

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++) if (R.GetName(i) == name) return i;
            for (int i = 0; i < FieldCount; i++) if (string.Equals(R.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException(name);
        }

        /// <summary>取值: 声明为日期但存的不是日期 (如 '') 时为 DBNull, 其它转不了的给原文本</summary>
        internal static object SafeValue(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i)) return DBNull.Value;
            try { return r.GetValue(i); }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
            {
                if (r.GetFieldType(i) == typeof(DateTime))
                {
                    DateTime? d = TSqlFunctions.ToDate(r.GetString(i));
                    return d.HasValue ? (object)d.Value : DBNull.Value;
                }
                return r.GetString(i);
            }
        }

        public override object GetValue(int ordinal)
        {
            if (rows != null)
            {
                if (row < 0 || row >= rows.Count) throw new InvalidOperationException("SqlServerLite: 没有当前行");
                return rows[row][ordinal];
            }
            return Value(R, ordinal);
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
        /// <summary>
        /// The typed getters here convert whatever value is stored: GetBoolean accepts "1" or
        /// "true" text, and GetInt32 accepts a double. SqlDataReader instead throws
        /// InvalidCastException when the column is not of the requested type.
        /// </summary>
        public override bool GetBoolean(int ordinal) { object v = GetValue(ordinal); return v is string ? ((string)v == "1" || bool.Parse((string)v)) : Convert.ToBoolean(v); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { object v = GetValue(ordinal); return v is DateTime ? (DateTime)v : TSqlFunctions.ToDate(v) ?? Convert.ToDateTime(v); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override Guid GetGuid(int ordinal) { object v = GetValue(ordinal); return v is Guid ? (Guid)v : new Guid(v.ToString()); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture); }
        /// <summary>
        /// GetString on a datetime column returns the text in TSqlFunctions.DateFormat here, while
        /// SqlDataReader throws InvalidCastException for it.
        /// </summary>
        public override string GetString(int ordinal) { object v = GetValue(ordinal); return v is DateTime ? ((DateTime)v).ToString(TSqlFunctions.DateFormat, CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return R.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return R.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
    }

    /// <summary>
    /// Only a parameterless constructor and a select-command constructor exist. SqlDataAdapter also
    /// builds its select command from query text together with a connection or a connection string.
    /// </summary>
    public sealed class SqlServerLiteDataAdapter : DbDataAdapter
    {
        public SqlServerLiteDataAdapter() { }
        public SqlServerLiteDataAdapter(SqlServerLiteCommand selectCommand) { SelectCommand = selectCommand; }
    }
}
