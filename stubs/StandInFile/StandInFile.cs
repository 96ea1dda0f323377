// 替身共用 (plain stand-in helper, 不代替任何外部服务): 微信服务器、T3 系统、Face++、短信网关的替身把收到的数据
// 存在本机文件里; 这里是它们共用的文件位置 (appSettings 指定, 默认 ~/App_Data/...) 与 JSON 文件的读写。
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web.Hosting;
using System.Web.Script.Serialization;

namespace Stubs
{
    public static class StandInFile
    {
        /// <summary>appSettings[settingKey] 指定的文件, 没有时用 defaultPath; "~/" 开头的按 MapPath 展开</summary>
        public static string FromSetting(string settingKey, string defaultPath)
        {
            string path = ConfigurationManager.AppSettings[settingKey];
            if (string.IsNullOrEmpty(path)) path = defaultPath;
            return MapPath(path);
        }

        /// <summary>"~/" 开头的路径相对站点根目录 (站点外: 程序目录), 其他原样</summary>
        private static string MapPath(string path)
        {
            if (!path.StartsWith("~/")) return path;
            if (HostingEnvironment.IsHosted) return HostingEnvironment.MapPath(path);
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.Substring(2));
        }

        /// <summary>在 sync 锁内读出 JSON 文件里的数据 (没有文件时新建), 交给 work 修改, 再写回</summary>
        public static TResult Use<TData, TResult>(object sync, string file, Func<TData, TResult> work) where TData : class, new()
        {
            lock (sync)
            {
                JavaScriptSerializer js = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
                TData data = File.Exists(file) ? js.Deserialize<TData>(File.ReadAllText(file, Encoding.UTF8)) : null;
                if (data == null) data = new TData();
                TResult result = work(data);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, js.Serialize(data), Encoding.UTF8);
                return result;
            }
        }
    }
}
