// 替身 (stand-in): SQL Server 的替身 SqlServerLite 的一部分, 不是本产品的代码。
// 把一条 T-SQL 语句改写成 SQLite 能解析的 SQL: 只改 SQLite 不认识的写法。
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerLite
{
    internal static class TSqlRewriter
    {
        static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "NOLOCK", "READPAST", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READUNCOMMITTED", "READCOMMITTED", "NOWAIT", "TABLOCK", "TABLOCKX", "PAGLOCK", "XLOCK", "INDEX", "SERIALIZABLE", "REPEATABLEREAD" };

        /// <summary>结果是字符串的函数 (用来判断 + 是不是字符串连接)</summary>
        static readonly HashSet<string> StringFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "REPLACE", "SUBSTRING", "SUBSTR", "TSQL_LEFT", "TSQL_RIGHT", "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "STUFF", "REPLICATE", "NEWID", "GROUP_CONCAT", "CHAR", "NCHAR", "SPACE", "REVERSE", "STR", "DATENAME", "QUOTENAME", "CONCAT" };

        /// <summary>表达式里的关键字 (不是操作数)</summary>
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "IN", "IS", "LIKE", "GLOB", "BETWEEN", "AS", "ON", "JOIN", "INNER", "OUTER", "CROSS", "FULL",
            "GROUP", "ORDER", "BY", "HAVING", "UNION", "ALL", "EXCEPT", "INTERSECT", "DISTINCT", "TOP", "SET", "VALUES", "INTO", "INSERT", "UPDATE",
            "DELETE", "WHEN", "THEN", "ELSE", "END", "CASE", "ESCAPE", "ASC", "DESC", "LIMIT", "OFFSET", "EXISTS", "OVER", "PARTITION", "WITH",
            "COLLATE", "USING", "RETURNING"
        };

        /// <summary>改写一条语句 (记号), tableVars: 本批里声明的表变量</summary>
        public static List<Tok> Rewrite(List<Tok> t, ICollection<string> tableVars)
        {
            t = Flat(t, tableVars);
            t = Funcs(t, 0, t.Count);
            t = StuffForXml(t);
            t = TopToLimit(t);
            t = OffsetFetch(t);
            Compound(t);
            AssignAliases(t);
            Concat(t, 0, t.Count);
            return Statement(t);
        }

        internal static int Match(IList<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")") && --depth == 0) return i;
            }
            throw new InvalidOperationException("SqlServerLite: 括号不配对: " + TSqlLexer.Join(t));
        }

        static bool At(IList<Tok> t, int i, string word) { return i >= 0 && i < t.Count && t[i].Is(word); }
        static bool AtOp(IList<Tok> t, int i, string op) { return i >= 0 && i < t.Count && t[i].IsOp(op); }

        #region 逐个记号的改写
        static List<Tok> Flat(List<Tok> t, ICollection<string> tableVars)
        {
            var o = new List<Tok>(t.Count);
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i];
                string up = k.Up;
                // dbo.表名 / [dbo].[表名]
                if ((k.Kind == TokKind.Word || k.Kind == TokKind.Bracket) && up == "DBO" && AtOp(t, i + 1, "."))
                {
                    if (o.Count >= 2 && o[o.Count - 1].IsOp(".") && o[o.Count - 2].IsName) o.RemoveRange(o.Count - 2, 2); // 库名.dbo.表名
                    if (i + 2 < t.Count) t[i + 2].SpaceBefore = k.SpaceBefore;
                    i++; continue;
                }
                // WITH (NOLOCK) / (NOLOCK)
                if (k.Is("WITH") && AtOp(t, i + 1, "(") && i + 2 < t.Count && TableHints.Contains(t[i + 2].Text))
                {
                    // The hint list is dropped, so NOLOCK, UPDLOCK, HOLDLOCK and the rest change
                    // no locking here as they do in SQL Server.
                    i = Match(t, i + 1); continue;
                }
                if (k.IsOp("(") && At(t, i + 1, "NOLOCK") && i > 0 && t[i - 1].IsName && AtOp(t, i + 2, ")"))
                {
                    i += 2; continue;
                }
                if (k.Kind == TokKind.Var && up.StartsWith("@@", StringComparison.Ordinal))
                {
                    string g = up.ToUpperInvariant();
                    if (g == "@@IDENTITY") { Emit(o, "last_insert_rowid()", k); continue; }
                    // changes() counts only rows touched by the last INSERT, UPDATE or DELETE,
                    // while @@ROWCOUNT in SQL Server also counts rows a SELECT returned.
                    if (g == "@@ROWCOUNT") { Emit(o, "changes()", k); continue; }
                    // Always 0 here, whereas SQL Server reports the last error number and the open
                    // transaction count.
                    if (g == "@@ERROR" || g == "@@TRANCOUNT") { o.Add(new Tok(TokKind.Num, "0", k.SpaceBefore)); continue; }
                }
                if (k.Kind == TokKind.Var && tableVars != null && tableVars.Contains(k.Text.ToUpperInvariant()))
                {
                    o.Add(new Tok(TokKind.Word, TableVarName(k.Text), k.SpaceBefore)); continue;
                }
                if ((up == "VARCHAR" || up == "NVARCHAR" || up == "VARBINARY") && k.Kind != TokKind.Str && AtOp(t, i + 1, "(") && At(t, i + 2, "MAX") && AtOp(t, i + 3, ")"))
                {
                    o.Add(new Tok(TokKind.Word, up == "VARBINARY" ? "blob" : "text", k.SpaceBefore)); i += 3; continue;
                }
                if (k.Kind == TokKind.Word && AtOp(t, i + 1, "("))
                {
                    if (up == "SCOPE_IDENTITY" || up == "IDENT_CURRENT")
                    {
                        // The argument is skipped, so IDENT_CURRENT('t') gives the last rowid
                        // inserted into any table, not the last identity of t as in SQL Server.
                        i = Match(t, i + 1); Emit(o, "last_insert_rowid()", k); continue;
                    }
                    // ifnull keeps the replacement as it is, whereas SQL Server's ISNULL converts
                    // it to the first argument's type and length, for example cutting 'abcd' to
                    // 'ab' for a varchar(2) column.
                    if (up == "ISNULL") { o.Add(new Tok(TokKind.Word, "ifnull", k.SpaceBefore)); continue; }
                    if (up == "LEFT" || up == "RIGHT") { o.Add(new Tok(TokKind.Word, "tsql_" + up.ToLowerInvariant(), k.SpaceBefore)); continue; } // SQLite 里是关键字
                    if (up == "OBJECT_ID" && i + 2 < t.Count && t[i + 2].Kind == TokKind.Str)
                    {
                        string name = t[i + 2].StrValue.Replace("[", "").Replace("]", "");
                        if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
                        i = Match(t, i + 1);
                        // The result is a sqlite_master rowid, not a SQL Server object id, and an
                        // object-type second argument is ignored, so an index or trigger of that
                        // name also matches.
                        o.AddRange(TSqlLexer.Lex("(SELECT rowid FROM sqlite_master WHERE name = " + Tok.Str(name).Text + " COLLATE NOCASE)"));
                        continue;
                    }
                }
                if (k.Is("CURRENT_TIMESTAMP")) { Emit(o, "getdate()", k); continue; }
                if (k.Is("INFORMATION_SCHEMA") && AtOp(t, i + 1, ".") && i + 2 < t.Count)
                {
                    string view = t[i + 2].Up;
                    if (view == "COLUMNS" || view == "TABLES")
                    {
                        // Only these columns exist: TABLE_SCHEMA and TABLE_CATALOG are absent,
                        // IS_PRIMARY_KEY is extra, and DATA_TYPE is the declared type text with
                        // any length, where SQL Server gives the bare type name.
                        o.AddRange(TSqlLexer.Lex(view == "COLUMNS"
                            ? "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, p.type AS DATA_TYPE, p.cid + 1 AS ORDINAL_POSITION, CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, p.pk AS IS_PRIMARY_KEY FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table')"
                            : "(SELECT name COLLATE NOCASE AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM sqlite_master WHERE type IN ('table','view'))"));
                        i += 2; continue;
                    }
                }
                if ((k.Is("SYSOBJECTS") || (k.Is("SYS") && AtOp(t, i + 1, ".") && (At(t, i + 2, "OBJECTS") || At(t, i + 2, "TABLES")))))
                {
                    if (!k.Is("SYSOBJECTS")) i += 2;
                    // Every table gets type U and every view V; procedures, functions and other
                    // SQL Server object types are not listed.
                    o.AddRange(TSqlLexer.Lex("(SELECT name COLLATE NOCASE AS name, rowid AS id, rowid AS object_id, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS xtype FROM sqlite_master WHERE type IN ('table','view'))"));
                    continue;
                }
                o.Add(k);
            }
            // DELETE 表 WHERE -> DELETE FROM 表 WHERE; INSERT 表 -> INSERT INTO 表
            for (int i = 0; i < o.Count - 1; i++)
            {
                if (o[i].Is("INSERT") && !o[i + 1].Is("INTO") && o[i + 1].IsName && !At(o, i - 1, "ON")) o.Insert(i + 1, Tok.Word("INTO"));
                if (o[i].Is("DELETE") && !o[i + 1].Is("FROM") && !o[i + 1].IsOp("(") && !AtOp(o, i - 1, "(") && !At(o, i - 1, "ON") && o[i + 1].IsName)
                    o.Insert(i + 1, Tok.Word("FROM"));
            }
            return o;
        }

        static void Emit(List<Tok> o, string sql, Tok at)
        {
            var l = TSqlLexer.Lex(sql);
            l[0].SpaceBefore = at.SpaceBefore;
            o.AddRange(l);
        }

        internal static string TableVarName(string var) { return "tv_" + var.TrimStart('@'); }
        #endregion

        #region CONVERT / CAST / DATEDIFF 的类型和单位参数
        static List<Tok> Funcs(List<Tok> t, int s, int e)
        {
            var o = new List<Tok>();
            for (int i = s; i < e; i++)
            {
                Tok k = t[i];
                if (k.Kind == TokKind.Word && AtOp(t, i + 1, "(") && i + 2 < e)
                {
                    string up = k.Up;
                    int close = Match(t, i + 1);
                    if ((up == "CONVERT" || up == "TRY_CONVERT") && t[i + 2].Kind == TokKind.Word)
                    {
                        int j = i + 3;
                        string type = t[i + 2].Text;
                        if (AtOp(t, j, "(")) { int m = Match(t, j); type += TSqlLexer.Join(t, j, m + 1).Replace(" ", ""); j = m + 1; }
                        if (AtOp(t, j, ","))
                        {
                            o.Add(new Tok(TokKind.Word, "convert", k.SpaceBefore)); o.Add(Tok.Op("(")); o.Add(Tok.Str(type)); o.Add(Tok.Op(","));
                            o.AddRange(Funcs(t, j + 1, close)); o.Add(Tok.Op(")"));
                            i = close; continue;
                        }
                    }
                    if (up == "CAST" || up == "TRY_CAST")
                    {
                        int depth = 0, asAt = -1;
                        for (int j = i + 2; j < close; j++)
                        {
                            if (t[j].IsOp("(")) depth++; else if (t[j].IsOp(")")) depth--;
                            else if (depth == 0 && t[j].Is("AS")) asAt = j;
                        }
                        if (asAt > 0)
                        {
                            string type = TSqlLexer.Join(t, asAt + 1, close).Replace(" ", "");
                            o.Add(new Tok(TokKind.Word, "convert", k.SpaceBefore)); o.Add(Tok.Op("(")); o.Add(Tok.Str(type)); o.Add(Tok.Op(","));
                            o.AddRange(Funcs(t, i + 2, asAt)); o.Add(Tok.Op(")"));
                            i = close; continue;
                        }
                    }
                    if ((up == "DATEDIFF" || up == "DATEADD" || up == "DATEPART" || up == "DATENAME") && t[i + 2].Kind == TokKind.Word && AtOp(t, i + 3, ","))
                    {
                        o.Add(k); o.Add(t[i + 1]); o.Add(Tok.Str(t[i + 2].Text.ToLowerInvariant()));
                        o.AddRange(Funcs(t, i + 3, close)); o.Add(t[close]);
                        i = close; continue;
                    }
                }
                o.Add(k);
            }
            return o;
        }
        #endregion

        #region STUFF((SELECT ',' + x FROM ... FOR XML PATH('')),1,1,'') -> (SELECT group_concat(x, ',') FROM ...)
        static List<Tok> StuffForXml(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!(t[i].Is("STUFF") && AtOp(t, i + 1, "(") && AtOp(t, i + 2, "(") && At(t, i + 3, "SELECT"))) continue;
                int inner = Match(t, i + 2), outer = Match(t, i + 1);
                int forAt = -1, depth = 0, fromAt = -1;
                for (int j = i + 3; j < inner; j++)
                {
                    if (t[j].IsOp("(")) depth++; else if (t[j].IsOp(")")) depth--;
                    else if (depth == 0 && t[j].Is("FROM") && fromAt < 0) fromAt = j;
                    else if (depth == 0 && t[j].Is("FOR") && At(t, j + 1, "XML")) { forAt = j; break; }
                }
                if (forAt < 0 || fromAt < 0) continue;
                // STUFF's start and length arguments are ignored and values are not XML-escaped,
                // so & stays & where SQL Server's FOR XML PATH('') gives &amp;; group_concat also
                // does not promise the ORDER BY order.
                int exprStart = i + 4;
                Tok sep = Tok.Str(",");
                if (t[exprStart].Kind == TokKind.Str && AtOp(t, exprStart + 1, "+")) { sep = t[exprStart]; exprStart += 2; }
                int exprEnd = fromAt;
                if (At(t, exprEnd - 2, "AS")) exprEnd -= 2;
                var o = new List<Tok>();
                o.Add(new Tok(TokKind.Op, "(", t[i].SpaceBefore)); o.Add(Tok.Word("SELECT")); o.Add(Tok.Word("group_concat")); o.Add(Tok.Op("("));
                o.AddRange(t.GetRange(exprStart, exprEnd - exprStart)); o.Add(Tok.Op(",")); o.Add(sep); o.Add(Tok.Op(")"));
                o.AddRange(t.GetRange(fromAt, forAt - fromAt)); o.Add(Tok.Op(")"));
                t.RemoveRange(i, outer - i + 1);
                t.InsertRange(i, o);
            }
            return t;
        }
        #endregion

        #region TOP n -> LIMIT n
        static List<Tok> TopToLimit(List<Tok> t)
        {
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (At(t, j, "DISTINCT") || At(t, j, "ALL")) j++;
                if (!At(t, j, "TOP")) continue;
                int topAt = j, cEnd;
                List<Tok> count;
                if (AtOp(t, j + 1, "(")) { cEnd = Match(t, j + 1); count = t.GetRange(j + 2, cEnd - j - 2); }
                else { cEnd = j + 1; count = new List<Tok> { t[j + 1] }; }
                // WITH TIES is dropped and any TOP n PERCENT returns all rows, while SQL Server
                // adds tied rows and returns only that share.
                bool percent = At(t, cEnd + 1, "PERCENT");
                int remEnd = cEnd + (percent ? 1 : 0);
                if (At(t, remEnd + 1, "WITH") && At(t, remEnd + 2, "TIES")) remEnd += 2;
                t.RemoveRange(topAt, remEnd - topAt + 1);
                if (percent) continue; // TOP 100 PERCENT: 不限
                // 本 SELECT 的结尾: 同层的 ')' / ';' / UNION 或语句末尾
                int k = i + 1, depth = 0;
                bool setOp = false;
                for (; k < t.Count; k++)
                {
                    if (t[k].IsOp("(")) depth++;
                    else if (t[k].IsOp(")")) { if (depth == 0) break; depth--; }
                    else if (depth == 0 && (t[k].IsOp(";") || t[k].Is("UNION") || t[k].Is("EXCEPT") || t[k].Is("INTERSECT"))) { setOp = !t[k].IsOp(";"); break; }
                }
                var limit = new List<Tok> { Tok.Word("LIMIT") };
                limit.AddRange(count.Select(x => new Tok(x.Kind, x.Text, x.SpaceBefore)));
                t.InsertRange(k, limit);
                if (setOp || At(t, i - 1, "UNION") || At(t, i - 1, "ALL") || At(t, i - 1, "EXCEPT") || At(t, i - 1, "INTERSECT"))
                {
                    // 复合查询的成员不能带 LIMIT: 包一层
                    t.Insert(k + limit.Count, Tok.Op(")"));
                    t.InsertRange(i, new[] { Tok.Word("SELECT"), Tok.Op("*"), Tok.Word("FROM"), Tok.Op("(") });
                }
            }
            return t;
        }

        /// <summary>OFFSET n ROWS FETCH NEXT m ROWS ONLY -> LIMIT m OFFSET n</summary>
        static List<Tok> OffsetFetch(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("OFFSET")) continue;
                int j = i + 1;
                while (j < t.Count && !t[j].Is("ROWS") && !t[j].Is("ROW")) j++;
                if (j >= t.Count || !At(t, j + 1, "FETCH")) continue;
                int k = j + 3; // FETCH NEXT|FIRST
                int m = k;
                while (m < t.Count && !t[m].Is("ROWS") && !t[m].Is("ROW")) m++;
                if (!At(t, m + 1, "ONLY")) continue;
                var offset = t.GetRange(i + 1, j - i - 1);
                var fetch = t.GetRange(k, m - k);
                t.RemoveRange(i, m + 2 - i);
                var l = new List<Tok> { Tok.Word("LIMIT") };
                l.AddRange(fetch); l.Add(Tok.Word("OFFSET")); l.AddRange(offset);
                t.InsertRange(i, l);
            }
            return t;
        }
        #endregion

        /// <summary>UNION (SELECT ...) / (SELECT ...) UNION: 复合查询的成员不能带括号, 改成 SELECT * FROM (...)</summary>
        static void Compound(List<Tok> t)
        {
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (!t[i].IsOp("(") || !At(t, i + 1, "SELECT")) continue;
                int m = Match(t, i);
                bool after = At(t, i - 1, "UNION") || At(t, i - 1, "ALL") || At(t, i - 1, "EXCEPT") || At(t, i - 1, "INTERSECT");
                bool before = (i == 0 || t[i - 1].IsOp("(")) && (At(t, m + 1, "UNION") || At(t, m + 1, "EXCEPT") || At(t, m + 1, "INTERSECT"));
                if (after || before) t.InsertRange(i, new[] { Tok.Word("SELECT"), Tok.Op("*"), Tok.Word("FROM") });
            }
        }

        #region SELECT 别名 = 表达式 -> 表达式 AS 别名
        static void AssignAliases(List<Tok> t)
        {
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (!t[i].Is("SELECT")) continue;
                int start = i + 1;
                if (At(t, start, "DISTINCT") || At(t, start, "ALL")) start++;
                // 找出选择列表的各项
                var items = new List<int[]>();
                int depth = 0, itemStart = start, k = start, caseDepth = 0;
                for (; k < t.Count; k++)
                {
                    Tok x = t[k];
                    if (x.IsOp("(")) depth++;
                    else if (x.IsOp(")")) { if (depth == 0) break; depth--; }
                    else if (depth == 0)
                    {
                        if (x.Is("CASE")) caseDepth++;
                        else if (x.Is("END") && caseDepth > 0) caseDepth--;
                        else if (caseDepth == 0 && (x.Is("FROM") || x.Is("INTO") || x.Is("WHERE") || x.Is("UNION") || x.Is("EXCEPT") || x.Is("INTERSECT")
                            || x.Is("ORDER") || x.Is("GROUP") || x.Is("HAVING") || x.Is("LIMIT") || x.IsOp(";"))) break;
                        else if (x.IsOp(",")) { items.Add(new[] { itemStart, k }); itemStart = k + 1; }
                    }
                }
                items.Add(new[] { itemStart, k });
                for (int n = items.Count - 1; n >= 0; n--)
                {
                    int s = items[n][0], e = items[n][1];
                    if (e - s < 3 || !AtOp(t, s + 1, "=")) continue;
                    Tok alias = t[s];
                    if (!(alias.Kind == TokKind.Bracket || alias.Kind == TokKind.Str || alias.Kind == TokKind.Quoted || (alias.Kind == TokKind.Word && !Keywords.Contains(alias.Text)))) continue;
                    var expr = t.GetRange(s + 2, e - s - 2);
                    expr[0].SpaceBefore = alias.SpaceBefore;
                    t.RemoveRange(s, e - s);
                    expr.Add(Tok.Word("AS"));
                    expr.Add(new Tok(alias.Kind, alias.Text));
                    t.InsertRange(s, expr);
                }
            }
        }
        #endregion

        #region 字符串连接: 'a' + x -> 'a' || x
        /// <summary>在 [s,e) 里把字符串的 + 改成 || (一串 + 里有一个操作数是字符串, 整串都是连接)</summary>
        static void Concat(List<Tok> t, int s, int e)
        {
            // 先处理括号里面
            for (int i = s; i < e; i++)
            {
                if (t[i].IsOp("(")) { int m = Match(t, i); Concat(t, i + 1, m); i = m; }
            }
            // 本层: 操作数用 + - || 连成链
            var plusOps = new List<int>();
            // Whether + joins strings is guessed from literals, || and known string functions, not
            // from types: '1' + 1 becomes '1' || 1 = '11' where SQL Server returns 2, and two
            // varchar columns joined with + stay a numeric sum.
            bool stringy = false;
            int p = s;
            while (p < e)
            {
                int opEnd = Operand(t, p, e, out bool str);
                if (opEnd == p)
                {
                    // 不是操作数: 链断开
                    Flush(t, plusOps, stringy);
                    plusOps.Clear(); stringy = false;
                    if (t[p].Is("CASE")) { int end = CaseEnd(t, p, e); Concat(t, p + 1, end); p = end + 1; continue; }
                    p++; continue;
                }
                stringy |= str;
                p = opEnd;
                if (p < e && (t[p].IsOp("+") || t[p].IsOp("-") || t[p].IsOp("||")))
                {
                    if (t[p].IsOp("||")) stringy = true;
                    if (t[p].IsOp("+")) plusOps.Add(p);
                    p++;
                    continue;
                }
                Flush(t, plusOps, stringy);
                plusOps.Clear(); stringy = false;
            }
            Flush(t, plusOps, stringy);
        }

        static void Flush(List<Tok> t, List<int> plusOps, bool stringy)
        {
            if (!stringy) return;
            foreach (int i in plusOps) t[i] = new Tok(TokKind.Op, "||", t[i].SpaceBefore);
        }

        static int CaseEnd(List<Tok> t, int p, int e)
        {
            int depth = 0;
            for (int i = p; i < e; i++)
            {
                if (t[i].IsOp("(")) { i = Match(t, i); continue; }
                if (t[i].Is("CASE")) depth++;
                else if (t[i].Is("END") && --depth == 0) return i;
            }
            return e - 1;
        }

        /// <summary>从 p 读一个操作数 (含 * / % 的乘除项), 返回结束位置 (p 表示不是操作数)</summary>
        static int Operand(List<Tok> t, int p, int e, out bool stringy)
        {
            stringy = false;
            int i = p;
            while (true)
            {
                if (i < e && t[i].IsOp("-")) i++;
                int next = Primary(t, i, e, ref stringy);
                if (next == i) return p;
                i = next;
                while (i + 1 < e && t[i].IsOp(".") && (t[i + 1].IsName || t[i + 1].IsOp("*"))) i += 2;
                if (i + 1 < e && (t[i].IsOp("*") || t[i].IsOp("/") || t[i].IsOp("%"))) { i++; continue; }
                return i;
            }
        }

        static int Primary(List<Tok> t, int i, int e, ref bool stringy)
        {
            if (i >= e) return i;
            Tok k = t[i];
            if (k.Kind == TokKind.Str) { stringy = true; return i + 1; }
            if (k.Kind == TokKind.Num || k.Kind == TokKind.Var || k.Kind == TokKind.Bracket || k.Kind == TokKind.Quoted) return i + 1;
            if (k.Is("CASE"))
            {
                int end = CaseEnd(t, i, e);
                Concat(t, i + 1, end);
                if (CaseIsString(t, i, end)) stringy = true;
                return end + 1;
            }
            if (k.IsOp("("))
            {
                int m = Match(t, i);
                if (!At(t, i + 1, "SELECT") && RangeIsString(t, i + 1, m)) stringy = true;
                return m + 1;
            }
            if (k.Kind == TokKind.Word && !Keywords.Contains(k.Text))
            {
                if (!AtOp(t, i + 1, "(")) return i + 1;
                int m = Match(t, i + 1);
                if (StringFuncs.Contains(k.Text)) stringy = true;
                else if (k.Is("convert") && i + 2 < m && t[i + 2].Kind == TokKind.Str && IsCharType(t[i + 2].StrValue)) stringy = true;
                else if ((k.Is("ifnull") || k.Is("coalesce")) && RangeIsString(t, i + 2, m)) stringy = true;
                return m + 1;
            }
            return i;
        }

        static bool CaseIsString(List<Tok> t, int c, int end)
        {
            int depth = 0;
            for (int i = c + 1; i < end; i++)
            {
                if (t[i].IsOp("(")) { i = Match(t, i); continue; }
                if (t[i].Is("CASE")) depth++;
                else if (t[i].Is("END")) depth--;
                else if (depth == 0 && (t[i].Is("THEN") || t[i].Is("ELSE")))
                {
                    int j = i + 1;
                    while (j < end && !(t[j].Is("WHEN") || t[j].Is("ELSE") || t[j].Is("END"))) { if (t[j].IsOp("(")) j = Match(t, j); j++; }
                    if (RangeIsString(t, i + 1, j)) return true;
                }
            }
            return false;
        }

        /// <summary>一段表达式 (本层) 是不是字符串: 有字符串字面量、|| 或字符串函数</summary>
        static bool RangeIsString(List<Tok> t, int s, int e)
        {
            for (int i = s; i < e; i++)
            {
                if (t[i].IsOp("(")) { int m = Match(t, i); if (!At(t, i + 1, "SELECT") && (i == s || !t[i - 1].IsName) && RangeIsString(t, i + 1, m)) return true; i = m; continue; }
                if (t[i].Kind == TokKind.Str || t[i].IsOp("||")) return true;
                if (t[i].Kind == TokKind.Word && AtOp(t, i + 1, "("))
                {
                    int m = Match(t, i + 1);
                    if (StringFuncs.Contains(t[i].Text)) return true;
                    if (t[i].Is("convert") && t[i + 2].Kind == TokKind.Str && IsCharType(t[i + 2].StrValue)) return true;
                    i = m;
                }
                if (t[i].Is("CASE")) { int end = CaseEnd(t, i, e); if (CaseIsString(t, i, end)) return true; i = end; }
            }
            return false;
        }

        internal static bool IsCharType(string type)
        {
            string u = type.ToUpperInvariant();
            return u.StartsWith("VARCHAR") || u.StartsWith("NVARCHAR") || u.StartsWith("CHAR") || u.StartsWith("NCHAR") || u.StartsWith("TEXT") || u.StartsWith("NTEXT");
        }
        #endregion

        #region 语句级: (SELECT ... UNION ...) ORDER BY / INSERT INTO t(...) (SELECT ...)
        static List<Tok> Statement(List<Tok> t)
        {
            if (t.Count > 0 && t[0].IsOp("("))
            {
                int m = Match(t, 0);
                if (m < t.Count - 1 || At(t, 1, "SELECT"))
                {
                    t.InsertRange(0, new[] { Tok.Word("SELECT"), Tok.Op("*"), Tok.Word("FROM") });
                }
            }
            if (t.Count > 0 && t[0].Is("INSERT"))
            {
                int i = 1;
                if (At(t, i, "INTO")) i++;
                i++; // 表名
                if (AtOp(t, i, "(") && !At(t, i + 1, "SELECT")) i = Match(t, i) + 1;
                if (AtOp(t, i, "(") && At(t, i + 1, "SELECT") && Match(t, i) == t.Count - 1)
                {
                    t.RemoveAt(t.Count - 1); t.RemoveAt(i); t[i].SpaceBefore = true;
                }
            }
            return t;
        }
        #endregion
    }
}
