// 替身 (stand-in) 的一部分: NVelocity 模板的解析 (Velocity 语法的小子集)。不是 NVelocity 的代码。
// 解析不了的 $ 和 # 原样输出 (页面里的 jQuery、CSS 颜色等不受影响); 未定义的引用原样输出, $!ref 输出空。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NVelocity.Runtime
{
    /// <summary>
    /// Syntax errors are thrown as this internal type, whereas NVelocity reports template syntax
    /// errors as ParseErrorException, so code that catches that type will not catch these.
    /// </summary>
    internal class ParseFail : Exception
    {
        public ParseFail(string msg) : base(msg) { }
    }

    internal class TemplateParser
    {
        private readonly string s;
        private int pos;

        public TemplateParser(string text)
        {
            s = text;
        }

        public List<Node> ParseAll()
        {
            string stop;
            return ParseBlock(false, out stop);
        }

        #region 模板文字

        // 解析到 #end/#else/#elseif (inBlock 时) 或文末; stop 返回遇到的结束指令
        private List<Node> ParseBlock(bool inBlock, out string stop)
        {
            List<Node> nodes = new List<Node>();
            StringBuilder text = new StringBuilder();
            stop = null;
            while (pos < s.Length)
            {
                char c = s[pos];
                // An escape is applied whenever the following $ref or #directive is well formed,
                // whether or not the reference is defined. Velocity keeps the backslash in front
                // of an undefined reference, so \$undefined prints as \$undefined there but as
                // $undefined here.
                if (c == '\\' && pos + 1 < s.Length && (s[pos + 1] == '$' || s[pos + 1] == '#') && IsEscapable(pos + 1))
                {
                    text.Append(s[pos + 1]);
                    pos += 2;
                    continue;
                }
                if (c == '$')
                {
                    int start = pos;
                    RefExpr r = TryParseTextRef();
                    if (r != null)
                    {
                        Flush(nodes, text);
                        nodes.Add(new RefNode(r, s.Substring(start, pos - start)));
                        continue;
                    }
                    pos = start;
                }
                else if (c == '#')
                {
                    int start = pos;
                    string name = ReadDirectiveName();
                    if (name == "##")
                    {
                        while (pos < s.Length && s[pos] != '\n') pos++;
                        if (pos < s.Length) pos++;
                        continue;
                    }
                    if (name == "#*")
                    {
                        int e = s.IndexOf("*#", pos, StringComparison.Ordinal);
                        pos = e < 0 ? s.Length : e + 2;
                        continue;
                    }
                    if (name == "#[[")
                    {
                        int e = s.IndexOf("]]#", pos, StringComparison.Ordinal);
                        if (e < 0) throw Error("#[[ 没有对应的 ]]#");
                        text.Append(s, pos, e - pos);
                        pos = e + 3;
                        continue;
                    }
                    if (inBlock && (name == "end" || name == "else" || name == "elseif"))
                    {
                        Flush(nodes, text);
                        stop = name;
                        return nodes;
                    }
                    Node d = null;
                    if (name == "if") d = ParseIf();
                    else if (name == "foreach") d = ParseForeach();
                    else if (name == "set") d = ParseSet();
                    if (d != null)
                    {
                        Flush(nodes, text);
                        nodes.Add(d);
                        continue;
                    }
                    pos = start;
                }
                text.Append(c);
                pos++;
            }
            if (inBlock) throw Error("缺少 #end");
            Flush(nodes, text);
            return nodes;
        }

        private static void Flush(List<Node> nodes, StringBuilder text)
        {
            if (text.Length > 0)
            {
                nodes.Add(new TextNode(text.ToString()));
                text.Length = 0;
            }
        }

        // \$ref 与 \#directive 是转义
        private bool IsEscapable(int at)
        {
            int save = pos;
            pos = at;
            bool ok;
            if (s[at] == '$')
            {
                int p = at + 1;
                if (p < s.Length && s[p] == '!') p++;
                if (p < s.Length && s[p] == '{') p++;
                ok = p < s.Length && IsIdentStart(s[p]);
            }
            else
            {
                string n = ReadDirectiveName();
                ok = n == "if" || n == "elseif" || n == "else" || n == "end" || n == "foreach" || n == "set";
            }
            pos = save;
            return ok;
        }

        // 指令名只由 ASCII 字母组成 (Velocity 同样): 指令后紧跟的中文不算进名字
        private static bool IsAsciiLetter(char c) { return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'); }

        // pos 在 '#': 读出指令名 (成功时 pos 移到名字之后), 否则返回 null
        private string ReadDirectiveName()
        {
            int p = pos + 1;
            if (p < s.Length && s[p] == '#') { pos = p + 1; return "##"; }
            if (p < s.Length && s[p] == '*') { pos = p + 1; return "#*"; }
            if (p + 1 < s.Length && s[p] == '[' && s[p + 1] == '[') { pos = p + 2; return "#[["; }
            bool brace = p < s.Length && s[p] == '{';
            if (brace) p++;
            int b = p;
            while (p < s.Length && IsAsciiLetter(s[p])) p++;
            string name = s.Substring(b, p - b);
            // Only these six names count as directives. #macro, #parse, #include and any other
            // name fall through and are output as plain text, where Velocity would treat them as
            // directives.
            if (name != "if" && name != "elseif" && name != "else" && name != "end" && name != "foreach" && name != "set")
                return null;
            if (brace)
            {
                if (p >= s.Length || s[p] != '}') return null;
                p++;
            }
            else if (p < s.Length && (IsAsciiLetter(s[p]) || (s[p] >= '0' && s[p] <= '9') || s[p] == '_'))
            {
                return null;
            }
            if (name != "else" && name != "end")
            {
                int q = p;
                while (q < s.Length && (s[q] == ' ' || s[q] == '\t')) q++;
                if (q >= s.Length || s[q] != '(') return null;
                p = q + 1;
            }
            pos = p;
            return name;
        }

        private Node ParseIf()
        {
            IfNode node = new IfNode();
            Expr cond = ParseExpr();
            Expect(')');
            while (true)
            {
                string stop;
                List<Node> body = ParseBlock(true, out stop);
                node.Conditions.Add(cond);
                node.Bodies.Add(body);
                if (stop == "end") return node;
                if (stop == "elseif")
                {
                    cond = ParseExpr();
                    Expect(')');
                    continue;
                }
                node.Else = ParseBlock(true, out stop);
                if (stop != "end") throw Error("#else 之后应是 #end");
                return node;
            }
        }

        private Node ParseForeach()
        {
            SkipWs();
            string var = ParseVarName();
            SkipWs();
            if (!MatchWord("in")) throw Error("#foreach 缺少 in");
            Expr list = ParseExpr();
            Expect(')');
            string stop;
            List<Node> body = ParseBlock(true, out stop);
            if (stop != "end") throw Error("#foreach 应以 #end 结束");
            return new ForeachNode(var, list, body);
        }

        private Node ParseSet()
        {
            SkipWs();
            string var = ParseVarName();
            SkipWs();
            // The target of #set must be a bare variable here: #set($a.b = 1) fails this check and
            // throws. Velocity instead sets a property through a dotted left-hand reference.
            Expect('=');
            Expr value = ParseExpr();
            Expect(')');
            return new SetNode(var, value);
        }

        private string ParseVarName()
        {
            if (pos >= s.Length || s[pos] != '$') throw Error("应是 $变量");
            pos++;
            if (pos < s.Length && s[pos] == '!') pos++;
            bool brace = pos < s.Length && s[pos] == '{';
            if (brace) pos++;
            string name = ReadIdent();
            if (name == null) throw Error("应是变量名");
            if (brace) Expect('}');
            return name;
        }

        #endregion

        #region 引用

        // 文字中的引用: 解析不成时返回 null (调用方把 $ 当普通字符)
        private RefExpr TryParseTextRef()
        {
            pos++;
            bool quiet = false, brace = false;
            if (pos < s.Length && s[pos] == '!') { quiet = true; pos++; }
            if (pos < s.Length && s[pos] == '{') { brace = true; pos++; }
            string name = ReadIdent();
            if (name == null) return null;
            RefExpr r = new RefExpr(name, quiet);
            ParseChain(r, false);
            if (brace)
            {
                if (pos >= s.Length || s[pos] != '}') return null;
                pos++;
            }
            return r;
        }

        // .name 与 .name(args); 文字中参数解析失败时, 引用在这一段之前结束
        private void ParseChain(RefExpr r, bool strict)
        {
            while (pos + 1 < s.Length && s[pos] == '.' && IsIdentStart(s[pos + 1]))
            {
                int save = pos;
                pos++;
                string member = ReadIdent();
                if (pos < s.Length && s[pos] == '(')
                {
                    pos++;
                    try
                    {
                        List<Expr> args = new List<Expr>();
                        SkipWs();
                        if (pos < s.Length && s[pos] == ')') pos++;
                        else
                        {
                            while (true)
                            {
                                args.Add(ParseExpr());
                                SkipWs();
                                if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                                Expect(')');
                                break;
                            }
                        }
                        r.Segments.Add(new Segment(member, args));
                    }
                    catch (ParseFail)
                    {
                        if (strict) throw;
                        pos = save;
                        return;
                    }
                }
                else
                {
                    r.Segments.Add(new Segment(member, null));
                }
            }
        }

        private string ReadIdent()
        {
            if (pos >= s.Length || !IsIdentStart(s[pos])) return null;
            int b = pos;
            while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_')) pos++;
            return s.Substring(b, pos - b);
        }

        private static bool IsIdentStart(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_';
        }

        #endregion

        #region 表达式

        private Expr ParseExpr()
        {
            Expr l = ParseAnd();
            while (MatchOp("||") || MatchWord("or"))
                l = new Binary("||", l, ParseAnd());
            return l;
        }

        private Expr ParseAnd()
        {
            Expr l = ParseNot();
            while (MatchOp("&&") || MatchWord("and"))
                l = new Binary("&&", l, ParseNot());
            return l;
        }

        private Expr ParseNot()
        {
            SkipWs();
            if (pos < s.Length && s[pos] == '!' && !(pos + 1 < s.Length && s[pos + 1] == '='))
            {
                pos++;
                return new Unary("!", ParseNot());
            }
            if (MatchWord("not")) return new Unary("!", ParseNot());
            return ParseCompare();
        }

        private Expr ParseCompare()
        {
            Expr l = ParseAdd();
            string[][] ops = {
                new[] { "==", "==" }, new[] { "!=", "!=" }, new[] { "<=", "<=" }, new[] { ">=", ">=" },
                new[] { "<", "<" }, new[] { ">", ">" } };
            string[][] words = {
                new[] { "eq", "==" }, new[] { "ne", "!=" }, new[] { "le", "<=" }, new[] { "ge", ">=" },
                new[] { "lt", "<" }, new[] { "gt", ">" } };
            foreach (string[] o in ops)
                if (MatchOp(o[0])) return new Binary(o[1], l, ParseAdd());
            foreach (string[] o in words)
                if (MatchWord(o[0])) return new Binary(o[1], l, ParseAdd());
            return l;
        }

        private Expr ParseAdd()
        {
            Expr l = ParseMul();
            while (true)
            {
                if (MatchOp("+")) l = new Binary("+", l, ParseMul());
                else if (MatchOp("-")) l = new Binary("-", l, ParseMul());
                else return l;
            }
        }

        private Expr ParseMul()
        {
            Expr l = ParseUnary();
            while (true)
            {
                if (MatchOp("*")) l = new Binary("*", l, ParseUnary());
                else if (MatchOp("/")) l = new Binary("/", l, ParseUnary());
                else if (MatchOp("%")) l = new Binary("%", l, ParseUnary());
                else return l;
            }
        }

        private Expr ParseUnary()
        {
            if (MatchOp("-")) return new Binary("-", new Literal(0), ParseUnary());
            return ParsePrimary();
        }

        private Expr ParsePrimary()
        {
            SkipWs();
            if (pos >= s.Length) throw Error("表达式不完整");
            char c = s[pos];
            if (c == '(')
            {
                pos++;
                Expr e = ParseExpr();
                Expect(')');
                return e;
            }
            if (c == '[')
            {
                pos++;
                SkipWs();
                ListExpr list = new ListExpr();
                if (pos < s.Length && s[pos] == ']') { pos++; return list; }
                Expr first = ParseExpr();
                SkipWs();
                if (pos + 1 < s.Length && s[pos] == '.' && s[pos + 1] == '.')
                {
                    pos += 2;
                    Expr last = ParseExpr();
                    Expect(']');
                    return new RangeExpr(first, last);
                }
                list.Items.Add(first);
                while (true)
                {
                    SkipWs();
                    if (pos < s.Length && s[pos] == ',') { pos++; list.Items.Add(ParseExpr()); continue; }
                    Expect(']');
                    return list;
                }
            }
            if (c == '"' || c == '\'')
            {
                pos++;
                StringBuilder sb = new StringBuilder();
                while (true)
                {
                    if (pos >= s.Length) throw Error("字符串没有结束");
                    if (s[pos] == c)
                    {
                        if (pos + 1 < s.Length && s[pos + 1] == c) { sb.Append(c); pos += 2; continue; }
                        pos++;
                        break;
                    }
                    sb.Append(s[pos++]);
                }
                string str = sb.ToString();
                if (c == '"' && (str.IndexOf('$') >= 0 || str.IndexOf('#') >= 0))
                    return new Interpolated(new TemplateParser(str).ParseAll());
                return new Literal(str);
            }
            if (char.IsDigit(c))
            {
                int b = pos;
                while (pos < s.Length && char.IsDigit(s[pos])) pos++;
                if (pos + 1 < s.Length && s[pos] == '.' && char.IsDigit(s[pos + 1]))
                {
                    pos++;
                    while (pos < s.Length && char.IsDigit(s[pos])) pos++;
                    return new Literal(double.Parse(s.Substring(b, pos - b), CultureInfo.InvariantCulture));
                }
                long n = long.Parse(s.Substring(b, pos - b), CultureInfo.InvariantCulture);
                return new Literal(n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n);
            }
            if (c == '$')
            {
                pos++;
                bool quiet = false, brace = false;
                if (pos < s.Length && s[pos] == '!') { quiet = true; pos++; }
                if (pos < s.Length && s[pos] == '{') { brace = true; pos++; }
                string name = ReadIdent();
                if (name == null) throw Error("应是变量名");
                RefExpr r = new RefExpr(name, quiet);
                ParseChain(r, true);
                if (brace) Expect('}');
                return r;
            }
            if (MatchWord("true")) return new Literal(true);
            if (MatchWord("false")) return new Literal(false);
            if (MatchWord("null")) return new Literal(null);
            throw Error("无法识别的表达式");
        }

        private void SkipWs()
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        private bool MatchOp(string op)
        {
            SkipWs();
            if (string.CompareOrdinal(s, pos, op, 0, op.Length) != 0) return false;
            // 单字符的 < > 不吃掉 <= >=; ! 不当作 !=
            if (op.Length == 1 && pos + 1 < s.Length && s[pos + 1] == '=' && (op == "<" || op == ">")) return false;
            pos += op.Length;
            return true;
        }

        private bool MatchWord(string w)
        {
            SkipWs();
            if (string.CompareOrdinal(s, pos, w, 0, w.Length) != 0) return false;
            int e = pos + w.Length;
            if (e < s.Length && (char.IsLetterOrDigit(s[e]) || s[e] == '_')) return false;
            pos = e;
            return true;
        }

        private void Expect(char c)
        {
            SkipWs();
            if (pos >= s.Length || s[pos] != c) throw Error("应是 '" + c + "'");
            pos++;
        }

        private ParseFail Error(string msg)
        {
            int line = 1;
            for (int i = 0; i < pos && i < s.Length; i++) if (s[i] == '\n') line++;
            return new ParseFail("NVelocity 模板第 " + line + " 行: " + msg);
        }

        #endregion
    }
}
