/*
 * Looks up interface text by key from XML files kept per language. GetKey tries the browser's
 * first language, then the configured default, then falls back to the key or a given default. Each
 * lookup goes through Load, which maps the language to a file path and caches the parsed items per
 * file under one lock. Load checks the file's write time again at most every five seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Xml;

namespace RM.Common.DotNetConfig
{
    /// <summary>
    /// 界面文字 (多语言): 站点 App_Data/Language/{语言}.xml
    /// 文件格式: &lt;Language name="zh-CN"&gt;&lt;item key="键" value="文字" /&gt;...&lt;/Language&gt;
    /// 语言: 浏览器语言有对应文件时用它, 否则用 appSettings "Language" (默认 zh-CN)
    /// </summary>
    public static class LanguageHelper
    {
        /// <summary>默认语言</summary>
        public const string DefaultLanguage = "zh-CN";

        /// <summary>
        /// Cache entry. Stamp is the file's last write time in UTC, or MinValue when the file is
        /// absent. Checked is when Stamp was last compared. Items is null for an absent file.
        /// </summary>
        private class LangFile
        {
            public DateTime Stamp;
            public DateTime Checked;
            public Dictionary<string, string> Items;
        }

        /// <summary>
        /// Keyed by file path with a case-insensitive comparer, so "zh-cn.xml" and "zh-CN.xml"
        /// share one entry.
        /// </summary>
        private static readonly Dictionary<string, LangFile> Files = new Dictionary<string, LangFile>(StringComparer.OrdinalIgnoreCase);
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// 取界面文字; 没有该键时返回键本身
        /// </summary>
        public static string GetKey(string key)
        {
            return GetKey(key, null);
        }

        /// <summary>
        /// 取界面文字; 没有该键时返回 defaultValue (为空时返回键本身)
        /// </summary>
        public static string GetKey(string key, string defaultValue)
        {
            // A null key returns defaultValue or "", never null.
            if (key == null) return string.IsNullOrEmpty(defaultValue) ? "" : defaultValue;
            string value;
            // When the browser language equals the default, the same file is looked up twice; the
            // second call is served from the cache.
            Dictionary<string, string> items = Load(GetIElangage());
            if (items != null && items.TryGetValue(key, out value)) return value;
            items = Load(DefaultLang());
            if (items != null && items.TryGetValue(key, out value)) return value;
            // The one-argument overload passes null, so there the key itself is returned.
            return string.IsNullOrEmpty(defaultValue) ? key : defaultValue;
        }

        /// <summary>
        /// 浏览器的首选语言 (如 zh-CN, en-US); 没有请求时为站点默认语言
        /// </summary>
        public static string GetIElangage()
        {
            HttpContext context = HttpContext.Current;
            string[] langs = null;
            try
            {
                // Reading Request can throw HttpException when no request is available for the
                // context; that case falls back to the default language.
                if (context != null) langs = context.Request.UserLanguages;
            }
            catch (HttpException)
            {
                langs = null;
            }
            if (langs == null || langs.Length == 0 || string.IsNullOrEmpty(langs[0])) return DefaultLang();
            // A weighted entry such as "en-us;q=0.8" is cut to "en-us" before its case is fixed
            // below.
            string lang = langs[0].Split(';')[0].Trim();
            int dash = lang.IndexOf('-');
            // The part before the first dash is made lower case and the rest upper case, so
            // "zh-cn" gives "zh-CN" and "ZH" gives "zh".
            if (dash > 0)
                lang = lang.Substring(0, dash).ToLowerInvariant() + "-" + lang.Substring(dash + 1).ToUpperInvariant();
            else
                lang = lang.ToLowerInvariant();
            return lang;
        }

        private static string DefaultLang()
        {
            string lang = ConfigHelper.GetAppSettings("Language");
            return string.IsNullOrEmpty(lang) ? DefaultLanguage : lang;
        }

        /// <summary>
        /// 语言文件所在目录: 站点的 App_Data/Language, 站点外为程序目录下的 App_Data/Language
        /// </summary>
        public static string LanguageDirectory
        {
            get
            {
                string root = HttpRuntime.AppDomainAppId != null && HttpRuntime.AppDomainAppPath != null
                    ? HttpRuntime.AppDomainAppPath
                    : AppDomain.CurrentDomain.BaseDirectory;
                return Path.Combine(Path.Combine(root, "App_Data"), "Language");
            }
        }

        private static string LanguageFile(string lang)
        {
            // Any character other than a letter, digit, '-' or '_' sends the lookup to the
            // default-language file, so a value with dots or slashes is never used in a file name.
            foreach (char c in lang)
                if (!char.IsLetterOrDigit(c) && c != '-' && c != '_') return Path.Combine(LanguageDirectory, DefaultLanguage + ".xml");
            return Path.Combine(LanguageDirectory, lang + ".xml");
        }

        /// <summary>
        /// 读语言文件, 没有该语言的文件时为 null (每 5 秒最多查一次文件是否改动, 改动后重读)
        /// </summary>
        private static Dictionary<string, string> Load(string lang)
        {
            string file = LanguageFile(lang);
            DateTime now = DateTime.UtcNow;
            lock (SyncRoot)
            {
                LangFile cached;
                // Within five seconds of the last check, the cached items are returned without
                // touching the file system.
                if (Files.TryGetValue(file, out cached) && (now - cached.Checked).TotalSeconds < 5) return cached.Items;
                DateTime stamp = File.Exists(file) ? File.GetLastWriteTimeUtc(file) : DateTime.MinValue;
                // An unchanged write time, or a file that is still absent, only renews Checked.
                if (cached != null && cached.Stamp == stamp)
                {
                    cached.Checked = now;
                    return cached.Items;
                }
                // Items stays null for an absent file. Such entries are cached only while fewer
                // than 100 files are cached, so arbitrary browser languages cannot grow the cache
                // without limit.
                Dictionary<string, string> items = null;
                if (stamp != DateTime.MinValue)
                {
                    items = new Dictionary<string, string>(StringComparer.Ordinal);
                    XmlDocument doc = new XmlDocument();
                    // A malformed file throws here, the exception reaches the GetKey caller, and
                    // nothing is cached for that file.
                    doc.Load(file);
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        XmlElement el = node as XmlElement;
                        if (el == null || el.Name != "item") continue;
                        // Keys are case-sensitive, and a later duplicate key overwrites an earlier
                        // one.
                        items[el.GetAttribute("key")] = el.GetAttribute("value");
                    }
                }
                // 没有文件的语言 (来自浏览器请求头) 只记有限个
                if (items != null || Files.Count < 100)
                    Files[file] = new LangFile { Stamp = stamp, Checked = now, Items = items };
                return items;
            }
        }
    }
}
