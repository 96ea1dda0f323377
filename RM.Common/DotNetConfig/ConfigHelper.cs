/*
 * Reads and writes appSettings values. GetAppSettings asks ConfigurationManager first. Only when
 * the process is not a hosted site does it fall back to ExeSettings, which parses the program's
 * own .config file once and caches the result in exeSettings. SetValue edits the file chosen by
 * ConfigFilePath under a lock, then refreshes the appSettings section and clears that cache, so
 * both read paths see the new value.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Web;
using System.Xml;

namespace RM.Common.DotNetConfig
{
    /// <summary>
    /// 站点配置: Web.config 的 appSettings
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// Guards only the load-change-save sequence in SetValue, and only within this process.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Null until first needed and again after each SetValue. ExeSettings copies it into a
        /// local before testing, so a concurrent reset cannot make it return null.
        /// </summary>
        private static NameValueCollection exeSettings;

        /// <summary>
        /// 读 appSettings, 没有该键时返回 ""
        /// </summary>
        public static string GetAppSettings(string key)
        {
            if (string.IsNullOrEmpty(key)) return "";
            string value = ConfigurationManager.AppSettings[key];
            // A missing key and a key with no value both end up as "".
            if (value == null && !IsWebApp) value = ExeSettings()[key];
            return value ?? "";
        }

        private static bool IsWebApp
        {
            // Both values are set only in an application domain hosted by ASP.NET.
            get { return HttpRuntime.AppDomainAppId != null && HttpRuntime.AppDomainAppPath != null; }
        }

        /// <summary>
        /// 站点外 (测试、工具) 直接读程序的 .config: Mono 上进程里一用到 System.Web,
        /// ConfigurationManager.AppSettings 就改读站点配置, 程序自己的 appSettings 读不到了
        /// </summary>
        private static NameValueCollection ExeSettings()
        {
            NameValueCollection settings = exeSettings;
            if (settings != null) return settings;
            settings = new NameValueCollection();
            // If there is no config file, the empty collection is still cached, so later misses do
            // not touch the disk.
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                foreach (XmlNode node in doc.SelectNodes("/configuration/appSettings/add"))
                {
                    XmlElement el = node as XmlElement;
                    // A repeated key overwrites the earlier one, so the last add element wins.
                    if (el != null) settings[el.GetAttribute("key")] = el.GetAttribute("value");
                }
            }
            // Two threads may both parse the file. Both read the same file, so the race costs only
            // a second parse.
            exeSettings = settings;
            return settings;
        }

        /// <summary>
        /// 改 (或新增) appSettings 的一项并存回配置文件
        /// </summary>
        public static void SetValue(string key, string value)
        {
            if (string.IsNullOrEmpty(key)) return;
            string file = ConfigFilePath();
            lock (SyncRoot)
            {
                XmlDocument doc = new XmlDocument();
                // Keeps the file's existing indentation and line breaks when it is saved back.
                doc.PreserveWhitespace = true;
                doc.Load(file);
                XmlElement root = doc.DocumentElement;
                XmlElement settings = root.SelectSingleNode("appSettings") as XmlElement;
                if (settings == null)
                {
                    settings = doc.CreateElement("appSettings");
                    // A newly created appSettings element is placed first under the root element.
                    root.PrependChild(settings);
                }
                XmlElement item = null;
                foreach (XmlNode node in settings.ChildNodes)
                {
                    XmlElement el = node as XmlElement;
                    // Keys are compared case-sensitively, so "language" and "Language" become two
                    // separate entries.
                    if (el != null && el.Name == "add" && el.GetAttribute("key") == key)
                    {
                        item = el;
                        break;
                    }
                }
                if (item == null)
                {
                    item = doc.CreateElement("add");
                    item.SetAttribute("key", key);
                    settings.AppendChild(item);
                }
                // A null value is stored as an empty attribute.
                item.SetAttribute("value", value ?? "");
                doc.Save(file);
            }
            // Without the refresh, ConfigurationManager would keep serving its cached section and
            // GetAppSettings would return the old value.
            ConfigurationManager.RefreshSection("appSettings");
            exeSettings = null;
        }

        /// <summary>
        /// 配置文件: 站点里是根目录的 Web.config, 其他程序是本程序的 .config
        /// </summary>
        private static string ConfigFilePath()
        {
            // Inside a site the root Web.config is rewritten, and ASP.NET restarts the application
            // when that file changes.
            if (IsWebApp) return Path.Combine(HttpRuntime.AppDomainAppPath, "Web.config");
            return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        }
    }
}
