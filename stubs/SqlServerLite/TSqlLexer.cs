// 替身 (stand-in): SQL Server 的替身 SqlServerLite 的一部分, 不是本产品的代码。
// 把 T-SQL 文本切成记号 (注释去掉, N'..' 变成 '..', 像日期的字符串补齐为 yyyy-MM-dd[ HH:mm:ss])。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerLite
{
    internal enum TokKind { Word, Bracket, Quoted, Str, Num, Var, Op }

    internal sealed class Tok
    {
        public TokKind Kind;
        public string Text;
        public bool SpaceBefore;

        public Tok(TokKind kind, string text, bool spaceBefore = true)
        {
            Kind = kind; Text = text; SpaceBefore = spaceBefore;
        }

        /// <summary>关键字/名字的大写 (方括号名字去掉括号)</summary>
        public string Up
        {
            get
            {
                if (Kind == TokKind.Word) return Text.ToUpperInvariant();
                if (Kind == TokKind.Bracket) return Text.Substring(1, Text.Length - 2).ToUpperInvariant();
                return Text;
            }
        }

        public bool Is(string word) { return Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == TokKind.Op && Text == op; }
        public bool IsName { get { return Kind == TokKind.Word || Kind == TokKind.Bracket || Kind == TokKind.Quoted; } }

        /// <summary>字符串字面量的内容</summary>
        public string StrValue { get { return Text.Substring(1, Text.Length - 2).Replace("''", "'"); } }

        public static Tok Word(string w) { return new Tok(TokKind.Word, w); }
        public static Tok Op(string o) { return new Tok(TokKind.Op, o); }
        public static Tok Str(string s) { return new Tok(TokKind.Str, "'" + s.Replace("'", "''") + "'"); }
        public override string ToString() { return Text; }
    }

    internal static class TSqlLexer
    {
        public static List<Tok> Lex(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            bool space = false;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { space = true; i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    space = true; continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? n : e + 2; space = true; continue;
                }
                int start = i;
                TokKind kind;
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    int s = i; i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { i += 2; continue; } break; }
                        i++;
                    }
                    i++;
                    string text = sql.Substring(s, Math.Min(i, n) - s);
                    // Every date-like literal is rewritten, not only ones compared with dates, so
                    // SELECT '1/5/2024' returns '2024-01-05' here but the text as written in SQL
                    // Server.
                    list.Add(new Tok(TokKind.Str, NormalizeDateLiteral(text), space));
                    space = false; continue;
                }
                if (c == '[')
                {
                    i++;
                    while (i < n) { if (sql[i] == ']') { if (i + 1 < n && sql[i + 1] == ']') { i += 2; continue; } break; } i++; }
                    i++; kind = TokKind.Bracket;
                }
                else if (c == '"')
                {
                    // A doubled "" inside a quoted identifier ends the name here, while SQL Server
                    // reads it as one embedded quote.
                    i++;
                    while (i < n && sql[i] != '"') i++;
                    i++; kind = TokKind.Quoted;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                    {
                        i += 2; while (i < n && Uri.IsHexDigit(sql[i])) i++;
                        string hex = sql.Substring(start + 2, i - start - 2);
                        list.Add(new Tok(TokKind.Str, "x'" + hex + "'", space)); space = false; continue;
                    }
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    {
                        i += 2; while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    kind = TokKind.Num;
                }
                else if (c == '@')
                {
                    i++;
                    if (i < n && sql[i] == '@') i++;
                    while (i < n && IsWordChar(sql[i])) i++;
                    kind = TokKind.Var;
                }
                else if (IsWordStart(c))
                {
                    while (i < n && IsWordChar(sql[i])) i++;
                    kind = TokKind.Word;
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : "";
                    i += (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "!<" || two == "!>") ? 2 : 1;
                    kind = TokKind.Op;
                }
                list.Add(new Tok(kind, sql.Substring(start, Math.Min(i, n) - start), space));
                space = false;
            }
            return list;
        }

        static bool IsWordStart(char c) { return char.IsLetter(c) || c == '_' || c == '#' || c == '$'; }
        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$'; }

        /// <summary>把记号拼回 SQL 文本</summary>
        public static string Join(IList<Tok> toks, int start = 0, int end = -1)
        {
            if (end < 0) end = toks.Count;
            var sb = new StringBuilder();
            for (int i = start; i < end; i++)
            {
                if (sb.Length > 0 && (toks[i].SpaceBefore || NeedSpace(toks[i - 1], toks[i]))) sb.Append(' ');
                sb.Append(toks[i].Text);
            }
            return sb.ToString();
        }

        static bool NeedSpace(Tok a, Tok b)
        {
            return a.Kind != TokKind.Op && b.Kind != TokKind.Op;
        }

        /// <summary>
        /// Fractional seconds are matched but not captured, so '2024-01-05 10:00:00.123' becomes
        /// '2024-01-05 10:00:00' and loses the part SQL Server keeps.
        /// </summary>
        static readonly Regex DateYmd = new Regex(@"^(\d{4})[-/.](\d{1,2})[-/.](\d{1,2})(?:[ T](\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.\d+)?)?)?$");
        static readonly Regex DateMdy = new Regex(@"^(\d{1,2})/(\d{1,2})/(\d{4})(?: (\d{1,2}):(\d{1,2})(?::(\d{1,2}))?(?: ?([AaPp][Mm]))?)?$");

        /// <summary>字符串字面量 (带引号): 像日期时补齐 (2024-1-5 -> 2024-01-05), 好让文本比较和 SQL Server 的日期比较一致</summary>
        public static string NormalizeDateLiteral(string quoted)
        {
            if (quoted.Length < 10 || quoted.Length > 32) return quoted;
            string v = NormalizeDate(quoted.Substring(1, quoted.Length - 2));
            return v == null ? quoted : "'" + v + "'";
        }

        /// <summary>像日期的字符串规范成 yyyy-MM-dd 或 yyyy-MM-dd HH:mm:ss, 不像时返回 null</summary>
        public static string NormalizeDate(string s)
        {
            if (s == null || s.Length < 8 || s.Length > 30 || !char.IsDigit(s[0])) return null;
            Match m = DateYmd.Match(s);
            int y, mo, d, h = 0, mi = 0, se = 0;
            bool time;
            if (m.Success)
            {
                y = int.Parse(m.Groups[1].Value); mo = int.Parse(m.Groups[2].Value); d = int.Parse(m.Groups[3].Value);
                time = m.Groups[4].Success;
                if (time) { h = int.Parse(m.Groups[4].Value); mi = int.Parse(m.Groups[5].Value); if (m.Groups[6].Success) se = int.Parse(m.Groups[6].Value); }
            }
            else
            {
                m = DateMdy.Match(s);
                if (!m.Success) return null;
                mo = int.Parse(m.Groups[1].Value); d = int.Parse(m.Groups[2].Value); y = int.Parse(m.Groups[3].Value);
                time = m.Groups[4].Success;
                if (time)
                {
                    h = int.Parse(m.Groups[4].Value); mi = int.Parse(m.Groups[5].Value); if (m.Groups[6].Success) se = int.Parse(m.Groups[6].Value);
                    if (m.Groups[7].Success) { bool pm = char.ToUpperInvariant(m.Groups[7].Value[0]) == 'P'; if (h == 12) h = 0; if (pm) h += 12; }
                }
            }
            if (mo < 1 || mo > 12 || d < 1 || d > 31 || h > 23 || mi > 59 || se > 59) return null;
            string r = y.ToString("0000") + "-" + mo.ToString("00") + "-" + d.ToString("00");
            if (time) r += " " + h.ToString("00") + ":" + mi.ToString("00") + ":" + se.ToString("00");
            return r;
        }
    }
}
