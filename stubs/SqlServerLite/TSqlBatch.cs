// 替身 (stand-in): SQL Server 的替身 SqlServerLite 的一部分, 不是本产品的代码。
// 把一批 T-SQL (可不用 ; 分隔, 可含 GO / IF..ELSE / BEGIN..END / DECLARE / SET @x) 拆成要依次执行的节点。
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerLite
{
    internal abstract class TNode { }

    /// <summary>一条改写好的 SQLite 语句, Vars: 它引用的 @参数/@变量</summary>
    internal sealed class SqlNode : TNode
    {
        public string Sql;
        public List<string> Vars;
        public override string ToString() { return Sql; }
    }

    /// <summary>DECLARE @x [= 值] / SET @x = 值 / SELECT @x = 值 ... : Value 为 "SELECT 表达式..." (可为 null)</summary>
    internal sealed class AssignNode : TNode
    {
        public List<string> Targets = new List<string>();
        public SqlNode Value;
    }

    internal sealed class IfNode : TNode
    {
        public SqlNode Cond;
        public List<TNode> Then = new List<TNode>(), Else = new List<TNode>();
    }

    internal sealed class TSqlBatch
    {
        static readonly ConcurrentDictionary<string, List<TNode>> Cache = new ConcurrentDictionary<string, List<TNode>>();

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "WHILE", "CREATE", "DROP", "ALTER",
            "TRUNCATE", "EXEC", "EXECUTE", "PRINT", "RETURN", "USE", "GO", "WITH", "COMMIT", "ROLLBACK", "RAISERROR", "THROW"
        };

        readonly List<Tok> t;
        int p;
        readonly HashSet<string> tableVars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        TSqlBatch(string sql) { t = TSqlLexer.Lex(sql); }

        /// <summary>改写一批 T-SQL (结果按文本缓存)</summary>
        public static List<TNode> Parse(string sql)
        {
            List<TNode> nodes;
            if (Cache.TryGetValue(sql, out nodes)) return nodes;
            var b = new TSqlBatch(sql);
            nodes = b.ParseList(false);
            if (Cache.Count > 5000) Cache.Clear();
            Cache[sql] = nodes;
            return nodes;
        }

        bool At(int i, string w) { return i < t.Count && t[i].Is(w); }

        List<TNode> ParseList(bool block)
        {
            var list = new List<TNode>();
            while (p < t.Count)
            {
                // GO is skipped here like a semicolon, so the whole text still becomes one node
                // list. SQL Server itself rejects GO, which only client tools treat as a batch
                // separator.
                if (t[p].IsOp(";") || t[p].Is("GO")) { p++; continue; }
                // An END with no open BEGIN is dropped at the top level, where SQL Server reports
                // a syntax error.
                if (t[p].Is("END")) { if (block) return list; p++; continue; }
                list.AddRange(ParseStatement());
            }
            return list;
        }

        /// <summary>IF / ELSE 的一个分支: BEGIN..END 或一条语句</summary>
        List<TNode> ParseBranch()
        {
            while (p < t.Count && t[p].IsOp(";")) p++;
            if (At(p, "BEGIN") && !IsTranBegin(p))
            {
                p++;
                var l = ParseList(true);
                if (At(p, "END")) p++;
                return l;
            }
            return ParseStatement();
        }

        bool IsTranBegin(int i) { return At(i + 1, "TRAN") || At(i + 1, "TRANSACTION") || At(i + 1, "DISTRIBUTED") || At(i + 1, "TRY") || At(i + 1, "CATCH"); }

        List<TNode> ParseStatement()
        {
            var res = new List<TNode>();
            Tok k = t[p];
            string up = k.Kind == TokKind.Word ? k.Up : "";
            switch (up)
            {
                case "IF":
                    {
                        p++;
                        int s = p;
                        SkipUntilStarter();
                        var node = new IfNode();
                        var cond = new List<Tok> { Tok.Word("SELECT"), Tok.Word("CASE"), Tok.Word("WHEN") };
                        cond.AddRange(t.GetRange(s, p - s));
                        cond.AddRange(TSqlLexer.Lex("THEN 1 ELSE 0 END"));
                        node.Cond = MakeSql(cond);
                        node.Then = ParseBranch();
                        int save = p;
                        while (p < t.Count && t[p].IsOp(";")) p++;
                        if (At(p, "ELSE")) { p++; node.Else = ParseBranch(); } else p = save;
                        res.Add(node);
                        return res;
                    }
                case "BEGIN":
                    if (IsTranBegin(p))
                    {
                        if (At(p + 1, "TRY") || At(p + 1, "CATCH")) throw new NotSupportedException("SqlServerLite: 不支持 TRY/CATCH");
                        // BEGIN TRAN, and the COMMIT and ROLLBACK handled below, produce no node
                        // at all. So statements before a ROLLBACK are not undone as they would be
                        // in SQL Server.
                        p += 2; SkipUntilStarter(); return res;
                    }
                    return ParseBranch();
                case "DECLARE":
                    ParseDeclare(res);
                    return res;
                case "SET":
                    if (p + 1 < t.Count && t[p + 1].Kind == TokKind.Var)
                    {
                        var a = new AssignNode();
                        a.Targets.Add(t[p + 1].Text);
                        int s = p + 3; // SET @x = ...
                        p = s;
                        SkipUntilStarter();
                        var sel = new List<Tok> { Tok.Word("SELECT") };
                        sel.AddRange(t.GetRange(s, p - s));
                        a.Value = MakeSql(sel);
                        res.Add(a);
                        return res;
                    }
                    // SET options such as NOCOUNT, XACT_ABORT or ANSI_NULLS are read past and have
                    // no effect here, while SQL Server applies them to the session.
                    p++; SkipUntilStarter(); return res; // SET NOCOUNT ON 之类
                // Here PRINT sends no message, USE switches no database, and RETURN does not end
                // the batch: parsing, and so running, goes on with the next statement. SQL Server
                // leaves the batch at RETURN.
                case "PRINT": case "USE": case "COMMIT": case "ROLLBACK": case "RETURN":
                    p++; SkipUntilStarter(); return res;
                case "EXEC": case "EXECUTE": case "WHILE": case "RAISERROR": case "THROW":
                    throw new NotSupportedException("SqlServerLite: 不支持 " + up);
                case "SELECT":
                    if (p + 2 < t.Count && t[p + 1].Kind == TokKind.Var && t[p + 2].IsOp("=") && !t[p + 1].Text.StartsWith("@@"))
                    {
                        res.Add(ParseSelectAssign());
                        return res;
                    }
                    break;
            }
            int start = p;
            ReadStatement();
            var toks = t.GetRange(start, p - start);
            if (toks.Count > 0 && toks[toks.Count - 1].IsOp(";")) toks.RemoveAt(toks.Count - 1);
            if (toks.Count == 0) return res;
            if (toks[0].Is("CREATE") || toks[0].Is("ALTER"))
            {
                foreach (var sql in TSqlDdl.Rewrite(toks)) res.Add(MakeSql(sql));
                return res;
            }
            res.Add(MakeSql(toks));
            return res;
        }

        void ParseDeclare(List<TNode> res)
        {
            p++;
            while (p < t.Count && t[p].Kind == TokKind.Var)
            {
                string name = t[p].Text;
                p++;
                if (At(p, "AS")) p++;
                if (At(p, "TABLE"))
                {
                    p++;
                    int close = TSqlRewriter.Match(t, p);
                    var ddl = TSqlLexer.Lex("CREATE TEMP TABLE " + TSqlRewriter.TableVarName(name));
                    ddl.AddRange(t.GetRange(p, close - p + 1));
                    p = close + 1;
                    res.Add(MakeSql(TSqlLexer.Lex("DROP TABLE IF EXISTS temp." + TSqlRewriter.TableVarName(name))));
                    res.Add(MakeSql(ddl));
                    tableVars.Add(name);
                }
                else
                {
                    // 类型
                    p++;
                    if (p < t.Count && t[p].IsOp("(")) p = TSqlRewriter.Match(t, p) + 1;
                    var a = new AssignNode();
                    a.Targets.Add(name);
                    if (p < t.Count && t[p].IsOp("="))
                    {
                        int s = ++p, depth = 0;
                        while (p < t.Count)
                        {
                            if (t[p].IsOp("(")) depth++;
                            else if (t[p].IsOp(")")) depth--;
                            else if (depth == 0 && (t[p].IsOp(",") || t[p].IsOp(";") || (t[p].Kind == TokKind.Word && Starters.Contains(t[p].Text)))) break;
                            p++;
                        }
                        var sel = new List<Tok> { Tok.Word("SELECT") };
                        sel.AddRange(t.GetRange(s, p - s));
                        a.Value = MakeSql(sel);
                    }
                    res.Add(a);
                }
                if (p < t.Count && t[p].IsOp(",")) p++;
            }
        }

        /// <summary>SELECT @a = x, @b = y FROM ... (取最后一行)</summary>
        AssignNode ParseSelectAssign()
        {
            int start = p;
            ReadStatement();
            var toks = t.GetRange(start, p - start);
            if (toks[toks.Count - 1].IsOp(";")) toks.RemoveAt(toks.Count - 1);
            var a = new AssignNode();
            int depth = 0;
            for (int i = 1; i < toks.Count; i++)
            {
                if (toks[i].IsOp("(")) depth++;
                else if (toks[i].IsOp(")")) depth--;
                else if (depth == 0 && toks[i].Kind == TokKind.Var && i + 1 < toks.Count && toks[i + 1].IsOp("=") && (toks[i - 1].Is("SELECT") || toks[i - 1].IsOp(",")))
                {
                    a.Targets.Add(toks[i].Text);
                    toks.RemoveRange(i, 2);
                    i--;
                }
                else if (depth == 0 && toks[i].Is("FROM")) break;
            }
            a.Value = MakeSql(toks);
            return a;
        }

        /// <summary>跳到下一条语句开头 (同层的语句关键字)</summary>
        void SkipUntilStarter()
        {
            int depth = 0, cases = 0;
            while (p < t.Count)
            {
                Tok k = t[p];
                if (k.IsOp("(")) depth++;
                else if (k.IsOp(")")) depth--;
                else if (depth == 0 && k.Is("CASE")) cases++;
                else if (depth == 0 && cases > 0 && k.Is("END")) cases--;
                else if (depth == 0 && cases == 0 && (k.IsOp(";") || (k.Kind == TokKind.Word && Starters.Contains(k.Text)))) return;
                p++;
            }
        }

        /// <summary>读一条普通语句到下一条语句开头 (含结尾的 ;)</summary>
        void ReadStatement()
        {
            string kind = t[p].Up;
            bool insertSource = false, updateSet = false, cteMain = false;
            int depth = 0, cases = 0;
            p = t[p].IsOp("(") ? TSqlRewriter.Match(t, p) + 1 : p + 1;
            while (p < t.Count)
            {
                Tok k = t[p];
                if (k.IsOp("("))
                {
                    if (depth == 0 && kind == "INSERT" && At(p + 1, "SELECT")) insertSource = true;
                    depth++; p++; continue;
                }
                if (k.IsOp(")")) { depth--; p++; continue; }
                if (depth > 0) { p++; continue; }
                if (k.IsOp(";")) { p++; return; }
                if (k.Is("CASE")) cases++;
                else if (k.Is("END") && cases > 0) { cases--; p++; continue; }
                if (cases > 0 || k.Kind != TokKind.Word) { p++; continue; }
                string up = k.Up;
                Tok prev = t[p - 1];
                if (up == "VALUES" && kind == "INSERT") insertSource = true;
                if (Starters.Contains(up))
                {
                    bool cont = false;
                    switch (up)
                    {
                        case "SELECT":
                            cont = prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS")
                                || (kind == "INSERT" && !insertSource) || (kind == "WITH" && !cteMain) || kind == "CREATE";
                            if (kind == "INSERT") insertSource = true;
                            if (kind == "WITH") cteMain = true;
                            break;
                        case "INSERT": case "UPDATE": case "DELETE":
                            cont = prev.Is("ON") || (kind == "WITH" && !cteMain) || prev.Is("FOR") || prev.IsOp(",");
                            if (kind == "WITH") cteMain = true;
                            break;
                        case "SET":
                            cont = (kind == "UPDATE" && !updateSet) || prev.Is("DELETE") || prev.Is("UPDATE") || (kind == "ALTER");
                            if (kind == "UPDATE") updateSet = true;
                            break;
                        case "WITH":
                            cont = p + 1 < t.Count && (t[p + 1].IsOp("(") || t[p + 1].Is("TIES") || t[p + 1].Is("CHECK") || t[p + 1].Is("NOCHECK"));
                            break;
                        case "END": case "ELSE":
                            cont = false;
                            break;
                        case "DROP": case "CREATE": case "ALTER":
                            cont = kind == "ALTER" && up == "DROP"; // ALTER TABLE t DROP COLUMN c
                            break;
                    }
                    if (!cont) return;
                }
                p++;
            }
        }

        SqlNode MakeSql(List<Tok> toks)
        {
            var rewritten = TSqlRewriter.Rewrite(toks, tableVars);
            return MakeRaw(rewritten);
        }

        internal static SqlNode MakeRaw(List<Tok> toks)
        {
            var vars = toks.Where(x => x.Kind == TokKind.Var && !x.Text.StartsWith("@@")).Select(x => x.Text)
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return new SqlNode { Sql = TSqlLexer.Join(toks), Vars = vars };
        }
    }
}
