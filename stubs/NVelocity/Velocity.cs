// 替身 (stand-in): 代替 NVelocity 模板引擎 (NVelocity.App.VelocityEngine, NVelocity.VelocityContext,
// NVelocity.Context.IContext), 供 CalroTra.Dal.Templates 使用。不是 NVelocity 的代码。
// 实现 Velocity 语法的一个小子集 (见 TemplateParser.cs): $var $!var ${var} $obj.Prop $obj.Method(args),
// #if/#elseif/#else/#end, #foreach($x in ...) ($velocityCount, $velocityHasNext), #set, ## 与 #* *# 注释, #[[ ]]# 原文。
using System.Collections.Generic;
using System.IO;

namespace NVelocity.Context
{
    /// <summary>模板上下文</summary>
    public interface IContext
    {
        object Put(string key, object value);
        object Get(string key);
        bool ContainsKey(object key);
    }
}

namespace NVelocity
{
    /// <summary>模板上下文: 名字 -> 对象 (区分大小写)</summary>
    public class VelocityContext : NVelocity.Context.IContext
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object Put(string key, object value)
        {
            object old;
            values.TryGetValue(key, out old);
            values[key] = value;
            return old;
        }

        public object Get(string key)
        {
            object v;
            return values.TryGetValue(key, out v) ? v : null;
        }

        public bool ContainsKey(object key)
        {
            return key is string && values.ContainsKey((string)key);
        }
    }
}

namespace NVelocity.App
{
    /// <summary>模板引擎</summary>
    public class VelocityEngine
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        /// <summary>设置引擎属性 (替身只记录, 模板都由 Evaluate 直接传入)</summary>
        public void SetProperty(string key, object value)
        {
            properties[key] = value;
        }

        public void Init()
        {
        }

        /// <summary>
        /// 用 context 里的对象求值模板文字 inString, 结果写入 writer
        /// </summary>
        public bool Evaluate(NVelocity.Context.IContext context, TextWriter writer, string logTag, string inString)
        {
            List<NVelocity.Runtime.Node> nodes = new NVelocity.Runtime.TemplateParser(inString ?? "").ParseAll();
            NVelocity.Runtime.Scope scope = new NVelocity.Runtime.Scope(context ?? new VelocityContext());
            foreach (NVelocity.Runtime.Node n in nodes)
                n.Render(scope, writer);
            return true;
        }
    }
}
