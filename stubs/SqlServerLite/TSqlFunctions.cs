// 替身 (stand-in): SQL Server 的替身 SqlServerLite 的一部分, 不是本产品的代码。
// 本项目 SQL 里用到、SQLite 没有的 T-SQL 函数, 注册成 SQLite 函数。日期按文本 'yyyy-MM-dd HH:mm:ss' 存放。
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace SqlServerLite
{
    internal static class TSqlFunctions
    {
        static bool registered;
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public static void Register()
        {
            lock (typeof(TSqlFunctions))
            {
                if (registered) return;
                foreach (var type in typeof(TSqlFunctions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic))
                    if (type.IsSubclassOf(typeof(Fn)) && !type.IsAbstract) SqliteFunction.RegisterFunction(type);
                registered = true;
            }
        }

        static bool IsNull(object o) { return o == null || o is DBNull; }

        /// <summary>函数基类: 参数不对时给 NULL (异常不能穿过 SQLite 的回调)</summary>
        abstract class Fn : SqliteFunction
        {
            protected abstract object Call(object[] args);

            public override object Invoke(object[] args)
            {
                // Conversion failures become NULL here, whereas SQL Server's CONVERT and CAST
                // raise a conversion error; only TRY_CONVERT and TRY_CAST give NULL there.
                try { return Call(args); }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException) { return DBNull.Value; }
            }
        }

        /// <summary>把日期文本/数值转成 DateTime (转不了时 null)</summary>
        internal static DateTime? ToDate(object o)
        {
            if (IsNull(o)) return null;
            if (o is DateTime) return (DateTime)o;
            if (o is long || o is double) return new DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(o)); // SQL Server: 数字是 1900-01-01 起的天数
            string s = o.ToString().Trim();
            string norm = TSqlLexer.NormalizeDate(s);
            DateTime d;
            if (norm != null && DateTime.TryParseExact(norm, new[] { DateFormat, "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return null;
        }

        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        class GetDate : Fn
        {
            protected override object Call(object[] args) { return DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture); }
        }

        /// <summary>NEWID(): 大写 GUID 文本</summary>
        [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
        class NewId : Fn
        {
            protected override object Call(object[] args) { return Guid.NewGuid().ToString().ToUpperInvariant(); }
        }

        /// <summary>CHARINDEX(要找的, 字符串[, 起点]): 从 1 起的位置, 没有为 0 (不分大小写, 同 SQL Server 默认排序规则)</summary>
        [SqliteFunction(Name = "charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        class CharIndex : Fn
        {
            protected override object Call(object[] args)
            {
                if (args.Length < 2 || IsNull(args[0]) || IsNull(args[1])) return DBNull.Value;
                string find = System.Convert.ToString(args[0], CultureInfo.InvariantCulture), s = System.Convert.ToString(args[1], CultureInfo.InvariantCulture);
                int start = args.Length > 2 && !IsNull(args[2]) ? Math.Max(1, System.Convert.ToInt32(args[2])) : 1;
                if (find.Length == 0 || start > s.Length) return 0L;
                return (long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            }
        }

        /// <summary>DATEDIFF('单位', 起, 止): 跨过的单位边界数 (单位由改写器加引号)</summary>
        [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        class DateDiff : Fn
        {
            protected override object Call(object[] args)
            {
                DateTime? a = ToDate(args[1]), b = ToDate(args[2]);
                if (a == null || b == null) return DBNull.Value;
                DateTime x = a.Value, y = b.Value;
                switch (System.Convert.ToString(args[0]).ToLowerInvariant())
                {
                    case "year": case "yy": case "yyyy": return (long)(y.Year - x.Year);
                    case "quarter": case "qq": case "q": return (long)((y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3));
                    case "month": case "mm": case "m": return (long)((y.Year * 12 + y.Month) - (x.Year * 12 + x.Month));
                    case "day": case "dd": case "d": case "dayofyear": case "dy": case "y": return (long)(y.Date - x.Date).TotalDays;
                    case "week": case "wk": case "ww": return (long)((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7);
                    case "hour": case "hh": return (long)((Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour);
                    case "minute": case "mi": case "n": return (long)((Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute);
                    case "second": case "ss": case "s": return (long)((Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond);
                    // Any unit not listed, including microsecond and nanosecond, yields
                    // milliseconds here; SQL Server counts those units and rejects an unknown one.
                    default: return (long)(y - x).TotalMilliseconds;
                }
            }

            static long Trunc(DateTime d, long unit) { return d.Ticks - d.Ticks % unit; }
        }

        /// <summary>CONVERT('类型', 值[, 样式]) (CAST(值 AS 类型) 也改写成它)</summary>
        [SqliteFunction(Name = "convert", Arguments = -1, FuncType = FunctionType.Scalar)]
        class ConvertFn : Fn
        {
            protected override object Call(object[] args)
            {
                if (args.Length < 2 || IsNull(args[1])) return DBNull.Value;
                return ConvertTo(System.Convert.ToString(args[0]), args[1], args.Length > 2 && !IsNull(args[2]) ? System.Convert.ToInt32(args[2]) : -1);
            }
        }

        internal static object ConvertTo(string type, object v, int style)
        {
            string t = type.ToLowerInvariant().Replace(" ", "");
            int len = -1;
            int paren = t.IndexOf('(');
            string baseType = paren < 0 ? t : t.Substring(0, paren);
            if (paren >= 0) int.TryParse(t.Substring(paren + 1).TrimEnd(')').Split(',')[0], out len);
            var inv = CultureInfo.InvariantCulture;
            switch (baseType)
            {
                case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                    {
                        if (v is long) return baseType == "bit" ? ((long)v != 0 ? 1L : 0L) : v;
                        double d;
                        if (v is double) d = (double)v;
                        else
                        {
                            string s = System.Convert.ToString(v, inv).Trim();
                            if (baseType == "bit" && (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("false", StringComparison.OrdinalIgnoreCase)))
                                return s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : 0L;
                            if (!double.TryParse(s, NumberStyles.Float, inv, out d)) return DBNull.Value; // SQL Server 报错; 这里给 NULL (回调里不能抛异常)
                        }
                        if (baseType == "bit") return d != 0 ? 1L : 0L;
                        // A string such as '1.5' truncates to 1 here, and no range is checked for
                        // int, smallint or tinyint; SQL Server rejects '1.5' as an int and raises
                        // an overflow for out-of-range values.
                        return (long)Math.Truncate(d);
                    }
                case "float": case "real": case "decimal": case "numeric": case "money": case "smallmoney":
                    {
                        double d;
                        if (v is long || v is double) d = System.Convert.ToDouble(v);
                        else if (!double.TryParse(System.Convert.ToString(v, inv).Trim(), NumberStyles.Float, inv, out d)) return DBNull.Value;
                        if (baseType == "decimal" || baseType == "numeric")
                        {
                            string[] ps = paren < 0 ? new string[0] : t.Substring(paren + 1).TrimEnd(')').Split(',');
                            d = Math.Round(d, ps.Length > 1 ? int.Parse(ps[1]) : 0, MidpointRounding.AwayFromZero);
                        }
                        else if (baseType.EndsWith("money")) d = Math.Round(d, 4, MidpointRounding.AwayFromZero);
                        // decimal, numeric and money come back as a binary double, not as an exact
                        // decimal as in SQL Server.
                        return d;
                    }
                case "datetime": case "smalldatetime": case "datetime2": case "date":
                    {
                        DateTime? d = ToDate(v);
                        if (d == null) return DBNull.Value;
                        // The result is text with whole seconds, so datetime and datetime2 lose
                        // the milliseconds SQL Server keeps.
                        return d.Value.ToString(baseType == "date" ? "yyyy-MM-dd" : DateFormat, inv);
                    }
                default:
                    {
                        string s;
                        DateTime? d = style >= 0 && v is string && TSqlLexer.NormalizeDate((string)v) != null ? ToDate(v) : null;
                        if (d != null) s = FormatDate(d.Value, style);
                        else if (v is double) s = ((double)v).ToString("0.################", inv);
                        else if (v is byte[]) s = System.Text.Encoding.UTF8.GetString((byte[])v);
                        else s = System.Convert.ToString(v, inv);
                        // With no length, as in CONVERT(varchar, v), nothing is cut; SQL Server
                        // uses a default length of 30 there.
                        if (len > 0 && s.Length > len) s = s.Substring(0, len);
                        else if (len > 0 && (baseType == "char" || baseType == "nchar")) s = s.PadRight(len);
                        return s;
                    }
            }
        }

        /// <summary>CONVERT(varchar, 日期, 样式) 的格式</summary>
        static string FormatDate(DateTime d, int style)
        {
            string f;
            // Styles not listed, such as 0, 100 or 113, fall back to yyyy-MM-dd HH:mm:ss, while
            // SQL Server formats them differently.
            switch (style)
            {
                case 1: f = "MM/dd/yy"; break;
                case 101: f = "MM/dd/yyyy"; break;
                case 2: f = "yy.MM.dd"; break;
                case 102: f = "yyyy.MM.dd"; break;
                case 103: f = "dd/MM/yyyy"; break;
                case 104: f = "dd.MM.yyyy"; break;
                case 105: f = "dd-MM-yyyy"; break;
                case 108: case 8: case 24: f = "HH:mm:ss"; break;
                case 11: f = "yy/MM/dd"; break;
                case 111: f = "yyyy/MM/dd"; break;
                case 12: f = "yyMMdd"; break;
                case 112: f = "yyyyMMdd"; break;
                case 23: f = "yyyy-MM-dd"; break;
                case 121: case 21: case 25: f = "yyyy-MM-dd HH:mm:ss.fff"; break;
                case 126: case 127: f = "yyyy-MM-ddTHH:mm:ss.fff"; break;
                default: f = DateFormat; break; // 20 / 120 / 无样式
            }
            return d.ToString(f, CultureInfo.InvariantCulture);
        }

        /// <summary>RIGHT(s, n) (RIGHT/LEFT 在 SQLite 里是关键字, 改写器改名为 tsql_right/tsql_left)</summary>
        [SqliteFunction(Name = "tsql_right", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Right : Fn
        {
            protected override object Call(object[] args)
            {
                if (IsNull(args[0]) || IsNull(args[1])) return DBNull.Value;
                string s = System.Convert.ToString(args[0], CultureInfo.InvariantCulture);
                // A negative length is clamped to 0 and gives an empty string, where SQL Server
                // raises an invalid-length error; tsql_left does the same.
                int n = Math.Max(0, System.Convert.ToInt32(args[1]));
                return n >= s.Length ? s : s.Substring(s.Length - n);
            }
        }

        [SqliteFunction(Name = "tsql_left", Arguments = 2, FuncType = FunctionType.Scalar)]
        class Left : Fn
        {
            protected override object Call(object[] args)
            {
                if (IsNull(args[0]) || IsNull(args[1])) return DBNull.Value;
                string s = System.Convert.ToString(args[0], CultureInfo.InvariantCulture);
                int n = Math.Max(0, System.Convert.ToInt32(args[1]));
                return n >= s.Length ? s : s.Substring(0, n);
            }
        }

        [SqliteFunction(Name = "isnumeric", Arguments = 1, FuncType = FunctionType.Scalar)]
        class IsNumeric : Fn
        {
            protected override object Call(object[] args)
            {
                if (IsNull(args[0])) return 0L;
                if (args[0] is long || args[0] is double) return 1L;
                double d;
                // A lone sign, a lone decimal point or a currency symbol gives 0 here, though SQL
                // Server's ISNUMERIC returns 1 for them.
                return double.TryParse(System.Convert.ToString(args[0]).Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d) ? 1L : 0L;
            }
        }
    }
}
