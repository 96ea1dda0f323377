// 替身 (stand-in): SQL Server 的替身 SqlServerLite 的一部分, 不是本产品的代码。
// T-SQL 的 CREATE TABLE / CREATE INDEX / ALTER TABLE 改写成 SQLite 的:
// IDENTITY 列 -> INTEGER PRIMARY KEY AUTOINCREMENT (主键在别的列时用触发器编号), 文本列加 COLLATE NOCASE
// (SQL Server 默认不分大小写), 去掉 CLUSTERED / WITH (...) / ON [PRIMARY] / 外键和 CHECK 约束。
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerLite
{
    internal static class TSqlDdl
    {
        static readonly string[] TextTypes = { "CHAR", "NCHAR", "VARCHAR", "NVARCHAR", "TEXT", "NTEXT", "SYSNAME", "UNIQUEIDENTIFIER" };
        const string NewGuidSql = "(upper(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-' || hex(randomblob(2)) || '-' || hex(randomblob(2)) || '-' || hex(randomblob(6))))";

        public static IEnumerable<List<Tok>> Rewrite(List<Tok> toks)
        {
            toks = StripDbo(toks);
            int i = 1;
            if (toks.Count > 2 && toks[0].Is("CREATE") && toks[1].Is("TABLE")) return CreateTable(toks);
            while (i < toks.Count && (toks[i].Is("UNIQUE") || toks[i].Is("CLUSTERED") || toks[i].Is("NONCLUSTERED"))) i++;
            if (toks[0].Is("CREATE") && i < toks.Count && toks[i].Is("INDEX")) return new[] { CreateIndex(toks) };
            if (toks[0].Is("ALTER") && toks.Count > 3 && toks[1].Is("TABLE")) return AlterTable(toks);
            if (toks[0].Is("CREATE") && toks.Count > 1 && (toks[1].Is("PROCEDURE") || toks[1].Is("PROC") || toks[1].Is("FUNCTION") || toks[1].Is("TRIGGER")))
                throw new NotSupportedException("SqlServerLite: 不支持 CREATE " + toks[1].Text);
            // ALTER VIEW, ALTER PROCEDURE and any other ALTER not handled above yield no statement
            // here, so the object stays as it was; SQL Server would change it.
            if (toks[0].Is("ALTER")) return new List<Tok>[0]; // ALTER VIEW / PROCEDURE ...: 忽略
            return new[] { toks };
        }

        static List<Tok> StripDbo(List<Tok> t)
        {
            var o = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                if ((t[i].Kind == TokKind.Word || t[i].Kind == TokKind.Bracket) && t[i].Up == "DBO" && i + 1 < t.Count && t[i + 1].IsOp(".")) { i++; continue; }
                o.Add(t[i]);
            }
            return o;
        }

        static List<List<Tok>> SplitItems(List<Tok> t, int s, int e)
        {
            var items = new List<List<Tok>>();
            int depth = 0, start = s;
            for (int i = s; i < e; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) depth--;
                else if (depth == 0 && t[i].IsOp(",")) { items.Add(t.GetRange(start, i - start)); start = i + 1; }
            }
            if (e > start) items.Add(t.GetRange(start, e - start));
            return items;
        }

        static IEnumerable<List<Tok>> CreateTable(List<Tok> t)
        {
            int open = 2;
            while (open < t.Count && !t[open].IsOp("(")) open++;
            string table = TSqlLexer.Join(t, 2, open);
            int close = TSqlRewriter.Match(t, open);
            var items = SplitItems(t, open + 1, close);
            var pk = new List<string>();
            List<Tok> pkItem = null;
            var cols = new List<List<Tok>>();
            string identity = null;
            bool identityPk = false;
            foreach (var item in items)
            {
                if (item.Count == 0) continue;
                Tok first = item[0];
                if (first.Is("CONSTRAINT") || first.Is("PRIMARY") || first.Is("UNIQUE") || first.Is("FOREIGN") || first.Is("CHECK") || first.Is("INDEX"))
                {
                    int k = first.Is("CONSTRAINT") ? 2 : 0;
                    if (k < item.Count && item[k].Is("PRIMARY"))
                    {
                        pkItem = TableConstraint(item);
                        int o = pkItem.FindIndex(x => x.IsOp("("));
                        pk.AddRange(SplitItems(pkItem, o + 1, TSqlRewriter.Match(pkItem, o)).Select(c => c[0].Up));
                    }
                    else if (k < item.Count && item[k].Is("UNIQUE")) cols.Add(TableConstraint(item));
                    // Inline INDEX items are dropped as well, so such an index is never built
                    // here, while SQL Server creates it along with the table.
                    continue; // 外键、CHECK、INDEX: 去掉
                }
                bool isIdentity, isPk;
                cols.Add(Column(item, out isIdentity, out isPk));
                if (isIdentity) identity = item[0].Up;
                if (isPk) { pk.Add(item[0].Up); if (isIdentity) identityPk = true; }
            }
            var triggers = new List<List<Tok>>();
            if (identity != null)
            {
                int ci = cols.FindIndex(c => c[0].Up == identity);
                var col = cols[ci];
                if (pk.Count == 0 || (pk.Count == 1 && pk[0] == identity))
                {
                    // 自增主键: INTEGER PRIMARY KEY AUTOINCREMENT
                    var nc = new List<Tok> { col[0], Tok.Word("INTEGER"), Tok.Word("PRIMARY"), Tok.Word("KEY"), Tok.Word("AUTOINCREMENT") };
                    int j = 2;
                    if (j < col.Count && col[j].IsOp("(")) j = TSqlRewriter.Match(col, j) + 1;
                    for (; j < col.Count; j++)
                    {
                        if (col[j].Is("PRIMARY") && j + 1 < col.Count && col[j + 1].Is("KEY")) { j++; continue; }
                        nc.Add(col[j]);
                    }
                    cols[ci] = nc;
                    pkItem = null;
                }
                else
                {
                    // 主键在别的列: 去掉 NOT NULL, 插入后按 rowid 编号
                    for (int j = 0; j < col.Count - 1; j++)
                        if (col[j].Is("NOT") && col[j + 1].Is("NULL")) { col.RemoveRange(j, 2); break; }
                    string c = col[0].Text;
                    string trg = table.Replace("[", "").Replace("]", "").Replace("\"", "") + "_" + c.Replace("[", "").Replace("]", "") + "_identity";
                    triggers.Add(TSqlLexer.Lex("CREATE TRIGGER [" + trg + "] AFTER INSERT ON " + table + " WHEN NEW." + c + " IS NULL BEGIN UPDATE " + table
                        + " SET " + c + " = (SELECT ifnull(max(" + c + "), 0) + 1 FROM " + table + ") WHERE rowid = NEW.rowid; END"));
                }
            }
            if (pkItem != null) cols.Add(pkItem);
            var o2 = new List<Tok>(t.GetRange(0, open + 1));
            for (int i = 0; i < cols.Count; i++)
            {
                if (i > 0) o2.Add(Tok.Op(","));
                o2.AddRange(cols[i]);
            }
            o2.Add(Tok.Op(")"));
            yield return o2;
            foreach (var trg in triggers) yield return trg;
        }

        /// <summary>表约束: 去掉 CLUSTERED 和列表后的 WITH (...) / ON [PRIMARY]</summary>
        static List<Tok> TableConstraint(List<Tok> item)
        {
            var o = item.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList();
            int open = o.FindIndex(x => x.IsOp("("));
            if (open >= 0) o = o.GetRange(0, TSqlRewriter.Match(o, open) + 1);
            return o;
        }

        /// <summary>列定义</summary>
        static List<Tok> Column(List<Tok> c, out bool identity, out bool pk)
        {
            identity = false; pk = false;
            var o = new List<Tok> { c[0] };
            int i = 1;
            string type = "";
            if (i < c.Count && c[i].IsName)
            {
                type = c[i].Up;
                string name = type == "SMALLDATETIME" || type == "DATETIME2" ? "datetime" // 读出来才是 DateTime
                    : c[i].Kind == TokKind.Word ? c[i].Text : c[i].Text.Substring(1, c[i].Text.Length - 2);
                o.Add(new Tok(TokKind.Word, name)); i++;
                if (i < c.Count && c[i].IsOp("(")) { int m = TSqlRewriter.Match(c, i); o.AddRange(c.GetRange(i, m - i + 1)); i = m + 1; }
            }
            bool text = TextTypes.Contains(type), collate = false;
            for (; i < c.Count; i++)
            {
                Tok k = c[i];
                if (k.Is("IDENTITY"))
                {
                    identity = true;
                    // The seed and increment of IDENTITY(seed, increment) are skipped, so
                    // numbering here starts at 1 and steps by 1 whatever they say, unlike SQL
                    // Server.
                    if (i + 1 < c.Count && c[i + 1].IsOp("(")) i = TSqlRewriter.Match(c, i + 1);
                    continue;
                }
                if (k.Is("ROWGUIDCOL") || k.Is("SPARSE") || k.Is("CLUSTERED") || k.Is("NONCLUSTERED")) continue;
                if (k.Is("NOT") && i + 2 < c.Count && c[i + 1].Is("FOR") && c[i + 2].Is("REPLICATION")) { i += 2; continue; }
                if (k.Is("PRIMARY")) pk = true;
                if (k.Is("COLLATE") && i + 1 < c.Count)
                {
                    // Any named collation becomes NOCASE, so a case-sensitive SQL Server collation
                    // turns case-insensitive here. NOCASE also folds only ASCII letters, while SQL
                    // Server's case-insensitive collations fold accented letters too.
                    o.Add(k); o.Add(Tok.Word("NOCASE")); i++; collate = true; continue;
                }
                if (k.Is("DEFAULT") && i + 1 < c.Count)
                {
                    int e = i + 1;
                    if (c[e].IsOp("(")) e = TSqlRewriter.Match(c, e);
                    else if (c[e].IsOp("-")) e++;
                    else if (c[e].Kind == TokKind.Word && e + 1 < c.Count && c[e + 1].IsOp("(")) e = TSqlRewriter.Match(c, e + 1);
                    var expr = c.GetRange(i + 1, e - i);
                    string flat = TSqlLexer.Join(expr).Replace(" ", "").Replace("(", "").Replace(")", "").ToLowerInvariant();
                    o.Add(k);
                    // datetime('now') stores text to whole seconds, while GETDATE gives a datetime
                    // with fractional seconds. The NEWID replacement gives 32 random hex digits in
                    // GUID shape, without the version and variant bits that NEWID sets.
                    if (flat == "getdate" || flat == "sysdatetime" || flat == "current_timestamp") o.AddRange(TSqlLexer.Lex("(datetime('now','localtime'))"));
                    else if (flat == "getutcdate") o.AddRange(TSqlLexer.Lex("(datetime('now'))"));
                    else if (flat == "newid") o.AddRange(TSqlLexer.Lex(NewGuidSql));
                    else if (!expr[0].IsOp("(") && expr.Count > 1) { o.Add(Tok.Op("(")); o.AddRange(expr); o.Add(Tok.Op(")")); }
                    else o.AddRange(expr);
                    i = e;
                    continue;
                }
                if (k.Is("REFERENCES") || k.Is("CHECK")) break; // 列上的外键 / CHECK: 去掉
                if (k.Is("CONSTRAINT") && i + 2 < c.Count && (c[i + 2].Is("REFERENCES") || c[i + 2].Is("CHECK") || c[i + 2].Is("FOREIGN"))) break;
                o.Add(k);
            }
            if (text && !collate) o.InsertRange(type.Length > 0 && o.Count > 2 && o[2].IsOp("(") ? TSqlRewriter.Match(o, 2) + 1 : 2, new[] { Tok.Word("COLLATE"), Tok.Word("NOCASE") });
            return o;
        }

        static List<Tok> CreateIndex(List<Tok> t)
        {
            var o = t.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList();
            int on = o.FindIndex(x => x.Is("ON"));
            int open = o.FindIndex(on, x => x.IsOp("("));
            return o.GetRange(0, TSqlRewriter.Match(o, open) + 1);
        }

        /// <summary>ALTER TABLE t ADD 列 ...: 一列一句; 加约束、改列等 SQLite 不需要的: 忽略</summary>
        static IEnumerable<List<Tok>> AlterTable(List<Tok> t)
        {
            int add = t.FindIndex(x => x.Is("ADD"));
            if (add < 0 || add + 1 >= t.Count || t[add + 1].Is("CONSTRAINT") || t[add + 1].Is("PRIMARY") || t[add + 1].Is("FOREIGN")
                || t[add + 1].Is("CHECK") || t[add + 1].Is("UNIQUE") || t[add + 1].Is("DEFAULT") || t.Any(x => x.Is("NOCHECK")))
                yield break;
            int s = add + 1;
            if (t[s].Is("COLUMN")) s++;
            foreach (var item in SplitItems(t, s, t.Count))
            {
                bool identity, pk;
                var l = new List<Tok>(t.GetRange(0, add)) { Tok.Word("ADD"), Tok.Word("COLUMN") };
                l.AddRange(Column(item, out identity, out pk));
                yield return l;
            }
        }
    }
}
