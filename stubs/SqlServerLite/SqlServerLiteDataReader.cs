// 替身 (stand-in): 代替 SQL Server 的 ADO.NET 提供程序 SqlServerLite 的读取器和数据适配器, 不是本产品的代码。
// 读取器把一批语句的各个结果集依次交出 (NextResult), 值按列声明的类型给出 (datetime -> DateTime, int -> Int32 ...)。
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

        internal SqlServerLiteDataReader(Executor executor, CommandBehavior behavior, SqlServerLiteConnection connection)
        {
            this.executor = executor; this.behavior = behavior; this.connection = connection;
            results = executor.Run().GetEnumerator();
            try { current = results.MoveNext() ? results.Current : null; }
            catch { Close(); throw; }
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
            return true;
        }

        public override bool Read() { return current != null && current.Reader.Read(); }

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
        public override bool HasRows { get { return current != null && current.Reader.HasRows; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override string GetName(int ordinal) { return R.GetName(ordinal); }
        public override string GetDataTypeName(int ordinal) { return R.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { Type t = R.GetFieldType(ordinal); return t == typeof(long) && string.IsNullOrEmpty(R.GetDataTypeName(ordinal)) ? typeof(int) : t; } // 表达式 (COUNT(1), a+b) 在 SQL Server 里是 int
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
            object v = SafeValue(R, ordinal);
            if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue && string.IsNullOrEmpty(R.GetDataTypeName(ordinal))) return (int)(long)v;
            return v;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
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
        public override string GetString(int ordinal) { object v = GetValue(ordinal); return v is DateTime ? ((DateTime)v).ToString(TSqlFunctions.DateFormat, CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return R.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return R.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
    }

    public sealed class SqlServerLiteDataAdapter : DbDataAdapter
    {
        public SqlServerLiteDataAdapter() { }
        public SqlServerLiteDataAdapter(SqlServerLiteCommand selectCommand) { SelectCommand = selectCommand; }
    }
}
