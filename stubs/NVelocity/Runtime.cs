// 替身 (stand-in) 的一部分: NVelocity 模板的求值 (节点、表达式、按名字取属性/调方法)。不是 NVelocity 的代码。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using NVelocity.Context;

namespace NVelocity.Runtime
{
    /// <summary>变量作用域: #foreach 的变量在自己的作用域里, 其余在上下文里</summary>
    internal class Scope
    {
        private readonly IContext context;
        private readonly Scope parent;
        private readonly Dictionary<string, object> vars = new Dictionary<string, object>();

        public Scope(IContext context) { this.context = context; }

        public Scope(Scope parent) { this.parent = parent; context = parent.context; }

        public bool TryGet(string name, out object value)
        {
            for (Scope x = this; x != null; x = x.parent)
                if (x.vars.TryGetValue(name, out value)) return true;
            value = context.Get(name);
            return value != null || context.ContainsKey(name);
        }

        public void Declare(string name, object value) { vars[name] = value; }

        public void Set(string name, object value)
        {
            for (Scope x = this; x != null; x = x.parent)
                if (x.vars.ContainsKey(name)) { x.vars[name] = value; return; }
            context.Put(name, value);
        }
    }

    internal abstract class Node
    {
        public abstract void Render(Scope scope, TextWriter w);

        public static void RenderAll(List<Node> nodes, Scope scope, TextWriter w)
        {
            foreach (Node n in nodes) n.Render(scope, w);
        }
    }

    internal class TextNode : Node
    {
        private readonly string text;
        public TextNode(string text) { this.text = text; }
        public override void Render(Scope scope, TextWriter w) { w.Write(text); }
    }

    internal class RefNode : Node
    {
        private readonly RefExpr r;
        private readonly string raw;
        public RefNode(RefExpr r, string raw) { this.r = r; this.raw = raw; }

        public override void Render(Scope scope, TextWriter w)
        {
            object v = r.Eval(scope);
            if (v == null) w.Write(r.Quiet ? "" : raw);
            else w.Write(Convert.ToString(v, CultureInfo.CurrentCulture));
        }
    }

    internal class IfNode : Node
    {
        public readonly List<Expr> Conditions = new List<Expr>();
        public readonly List<List<Node>> Bodies = new List<List<Node>>();
        public List<Node> Else;

        public override void Render(Scope scope, TextWriter w)
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                if (Ops.Truth(Conditions[i].Eval(scope)))
                {
                    RenderAll(Bodies[i], scope, w);
                    return;
                }
            }
            if (Else != null) RenderAll(Else, scope, w);
        }
    }

    internal class ForeachNode : Node
    {
        private readonly string var;
        private readonly Expr list;
        private readonly List<Node> body;
        public ForeachNode(string var, Expr list, List<Node> body) { this.var = var; this.list = list; this.body = body; }

        public override void Render(Scope scope, TextWriter w)
        {
            List<object> items = Ops.Items(list.Eval(scope));
            Scope inner = new Scope(scope);
            for (int i = 0; i < items.Count; i++)
            {
                inner.Declare(var, items[i]);
                inner.Declare("velocityCount", i + 1);
                inner.Declare("velocityHasNext", i + 1 < items.Count);
                RenderAll(body, inner, w);
            }
        }
    }

    internal class SetNode : Node
    {
        private readonly string var;
        private readonly Expr value;
        public SetNode(string var, Expr value) { this.var = var; this.value = value; }
        /// <summary>
        /// A null result is stored here and clears the variable, whereas Velocity leaves the
        /// left-hand side unchanged when the right-hand side evaluates to null.
        /// </summary>
        public override void Render(Scope scope, TextWriter w) { scope.Set(var, value.Eval(scope)); }
    }

    internal abstract class Expr
    {
        public abstract object Eval(Scope scope);
    }

    internal class Literal : Expr
    {
        private readonly object v;
        public Literal(object v) { this.v = v; }
        public override object Eval(Scope scope) { return v; }
    }

    internal class Interpolated : Expr
    {
        private readonly List<Node> nodes;
        public Interpolated(List<Node> nodes) { this.nodes = nodes; }

        public override object Eval(Scope scope)
        {
            StringWriter w = new StringWriter();
            Node.RenderAll(nodes, scope, w);
            return w.ToString();
        }
    }

    internal class ListExpr : Expr
    {
        public readonly List<Expr> Items = new List<Expr>();

        public override object Eval(Scope scope)
        {
            ArrayList a = new ArrayList();
            foreach (Expr e in Items) a.Add(e.Eval(scope));
            return a;
        }
    }

    internal class RangeExpr : Expr
    {
        private readonly Expr from, to;
        public RangeExpr(Expr from, Expr to) { this.from = from; this.to = to; }

        public override object Eval(Scope scope)
        {
            object a = from.Eval(scope), b = to.Eval(scope);
            if (!Ops.IsNumber(a) || !Ops.IsNumber(b)) return null;
            int x = Convert.ToInt32(a), y = Convert.ToInt32(b);
            ArrayList list = new ArrayList();
            for (int i = x; x <= y ? i <= y : i >= y; i += x <= y ? 1 : -1) list.Add(i);
            return list;
        }
    }

    internal class Unary : Expr
    {
        private readonly Expr e;
        public Unary(string op, Expr e) { this.e = e; }
        public override object Eval(Scope scope) { return !Ops.Truth(e.Eval(scope)); }
    }

    internal class Binary : Expr
    {
        private readonly string op;
        private readonly Expr l, r;
        public Binary(string op, Expr l, Expr r) { this.op = op; this.l = l; this.r = r; }

        public override object Eval(Scope scope)
        {
            if (op == "&&") return Ops.Truth(l.Eval(scope)) && Ops.Truth(r.Eval(scope));
            if (op == "||") return Ops.Truth(l.Eval(scope)) || Ops.Truth(r.Eval(scope));
            object a = l.Eval(scope), b = r.Eval(scope);
            switch (op)
            {
                case "==": return Ops.Same(a, b);
                case "!=": return !Ops.Same(a, b);
                case "<": return Ops.Compare(a, b, out int c1) && c1 < 0;
                case ">": return Ops.Compare(a, b, out int c2) && c2 > 0;
                case "<=": return Ops.Compare(a, b, out int c3) && c3 <= 0;
                case ">=": return Ops.Compare(a, b, out int c4) && c4 >= 0;
                default: return Ops.Arith(op, a, b);
            }
        }
    }

    internal class Segment
    {
        public readonly string Name;
        public readonly List<Expr> Args;   // null: 属性
        public Segment(string name, List<Expr> args) { Name = name; Args = args; }
    }

    /// <summary>$name.a.b(x) 形式的引用; 取不到值时为 null</summary>
    internal class RefExpr : Expr
    {
        public readonly string Name;
        public readonly bool Quiet;
        public readonly List<Segment> Segments = new List<Segment>();
        public RefExpr(string name, bool quiet) { Name = name; Quiet = quiet; }

        public override object Eval(Scope scope)
        {
            object v;
            if (!scope.TryGet(Name, out v)) return null;
            foreach (Segment seg in Segments)
            {
                if (v == null || v is DBNull) return null;
                if (seg.Args == null)
                {
                    if (!Ops.TryGetMember(v, seg.Name, out v)) return null;
                }
                else
                {
                    object[] args = new object[seg.Args.Count];
                    for (int i = 0; i < args.Length; i++) args[i] = seg.Args[i].Eval(scope);
                    if (!Ops.TryInvoke(v, seg.Name, args, out v)) return null;
                }
            }
            return v;
        }
    }

    /// <summary>取值、比较、运算、按名字访问成员</summary>
    internal static class Ops
    {
        public static bool Truth(object v)
        {
            if (v == null || v is DBNull) return false;
            if (v is bool) return (bool)v;
            return true;
        }

        public static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is byte || v is sbyte || v is uint || v is ulong
                || v is ushort || v is float || v is double || v is decimal;
        }

        static bool IsIntegral(object v)
        {
            return v is int || v is long || v is short || v is byte || v is sbyte || v is uint || v is ushort;
        }

        public static bool Same(object a, object b)
        {
            if (a is DBNull) a = null;
            if (b is DBNull) b = null;
            if (a == null || b == null) return a == null && b == null;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a) == Convert.ToDecimal(b);
            if (a.Equals(b)) return true;
            return Convert.ToString(a, CultureInfo.InvariantCulture) == Convert.ToString(b, CultureInfo.InvariantCulture);
        }

        public static bool Compare(object a, object b, out int result)
        {
            result = 0;
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            if (IsNumber(a) && IsNumber(b))
            {
                result = Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
                return true;
            }
            if (a.GetType() == b.GetType() && a is IComparable)
            {
                result = ((IComparable)a).CompareTo(b);
                return true;
            }
            result = string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
            return true;
        }

        public static object Arith(string op, object a, object b)
        {
            if (op == "+" && (a is string || b is string))
                return Convert.ToString(a, CultureInfo.CurrentCulture) + Convert.ToString(b, CultureInfo.CurrentCulture);
            if (!IsNumber(a) || !IsNumber(b)) return null;
            if (IsIntegral(a) && IsIntegral(b))
            {
                long x = Convert.ToInt64(a), y = Convert.ToInt64(b), r;
                switch (op)
                {
                    case "+": r = x + y; break;
                    case "-": r = x - y; break;
                    case "*": r = x * y; break;
                    case "/": if (y == 0) return null; r = x / y; break;
                    default: if (y == 0) return null; r = x % y; break;
                }
                return r >= int.MinValue && r <= int.MaxValue ? (object)(int)r : r;
            }
            decimal p = Convert.ToDecimal(a), q = Convert.ToDecimal(b);
            switch (op)
            {
                case "+": return p + q;
                case "-": return p - q;
                case "*": return p * q;
                case "/": return q == 0 ? null : (object)(p / q);
                default: return q == 0 ? null : (object)(p % q);
            }
        }

        /// <summary>#foreach 可遍历的元素 (DataTable 按行)</summary>
        public static List<object> Items(object v)
        {
            List<object> items = new List<object>();
            if (v is DataTable) v = ((DataTable)v).Rows;
            if (v == null || v is string) return items;
            if (v is IEnumerable)
                foreach (object o in (IEnumerable)v) items.Add(o);
            else if (v is IEnumerator)
                for (IEnumerator e = (IEnumerator)v; e.MoveNext(); ) items.Add(e.Current);
            return items;
        }

        /// <summary>
        /// $obj.name: 数据行的列, 字典的键, 公共属性或字段 (先区分大小写再不区分), 最后 this[string]
        /// </summary>
        public static bool TryGetMember(object o, string name, out object v)
        {
            v = null;
            if (o is DataRowView) o = ((DataRowView)o).Row;
            DataRow row = o as DataRow;
            if (row != null && row.Table.Columns.Contains(name))
            {
                v = row[name];
                return true;
            }
            IDictionary d = o as IDictionary;
            if (d != null)
            {
                try
                {
                    if (d.Contains(name)) { v = d[name]; return true; }
                }
                catch (ArgumentException) { }
            }
            Type t = o.GetType();
            foreach (bool ignoreCase in new[] { false, true })
            {
                StringComparison cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (string.Equals(p.Name, name, cmp) && p.CanRead && p.GetIndexParameters().Length == 0)
                    {
                        v = Call(p.GetGetMethod(), o, new object[0]);
                        return true;
                    }
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (string.Equals(f.Name, name, cmp))
                    {
                        v = f.GetValue(o);
                        return true;
                    }
                }
            }
            MethodInfo indexer = t.GetMethod("get_Item", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(string) }, null);
            if (indexer != null)
            {
                try
                {
                    v = indexer.Invoke(o, new object[] { name });
                    return v != null;
                }
                catch (TargetInvocationException) { }
            }
            return false;
        }

        /// <summary>
        /// $obj.Method(args): 按名字 (先区分大小写) 和参数个数找公共方法, 参数按需转换类型,
        /// 可省略带默认值的参数; 方法本身抛出的异常照原样抛出
        /// </summary>
        public static bool TryInvoke(object o, string name, object[] args, out object result)
        {
            result = null;
            MethodInfo best = null;
            object[] bestArgs = null;
            int bestScore = -1;
            foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (m.IsGenericMethodDefinition || !string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (args.Length > ps.Length) continue;
                object[] call = new object[ps.Length];
                int score = m.Name == name ? 1 : 0;
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                {
                    if (i >= args.Length)
                    {
                        ok = ps[i].HasDefaultValue;
                        call[i] = ps[i].DefaultValue == null && ps[i].ParameterType.IsValueType
                            ? Activator.CreateInstance(ps[i].ParameterType) : ps[i].DefaultValue;
                        continue;
                    }
                    bool exact;
                    ok = TryConvert(args[i], ps[i].ParameterType, out call[i], out exact);
                    if (exact) score += 2;
                }
                if (ok && score > bestScore)
                {
                    best = m;
                    bestArgs = call;
                    bestScore = score;
                }
            }
            if (best == null) return false;
            result = Call(best, best.IsStatic ? null : o, bestArgs);
            return true;
        }

        static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Exceptions from a getter or method surface unwrapped here, whereas Velocity
                // wraps them in a MethodInvocationException.
                ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
                throw;
            }
        }

        static bool TryConvert(object v, Type t, out object r, out bool exact)
        {
            r = null;
            exact = false;
            if (t.IsByRef || t.IsPointer) return false;
            if (v is DBNull && !(t.IsAssignableFrom(typeof(DBNull)))) v = null;
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (v == null) return !t.IsValueType || u != t;
            if (t.IsInstanceOfType(v)) { r = v; exact = true; return true; }
            try
            {
                if (u.IsEnum)
                {
                    r = v is string ? Enum.Parse(u, (string)v, true) : Enum.ToObject(u, v);
                    return true;
                }
                if (u == typeof(string)) { r = Convert.ToString(v, CultureInfo.InvariantCulture); return true; }
                if (v is IConvertible && (u.IsPrimitive || u == typeof(decimal) || u == typeof(DateTime)))
                {
                    r = Convert.ChangeType(v, u, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            catch (ArgumentException) { }
            return false;
        }
    }
}
