/*
 * Appends timestamped lines to a text file per log name and per day, under the application root's
 * Log folder. The constructor reduces the given name once to a single usable directory name.
 * LogDirectory rebuilds the folder path each time it is read. WriteLog creates that folder if
 * needed, appends one tab-separated line and swallows any error.
 */
using System;
using System.IO;
using System.Text;
using System.Web;

namespace RM.Common.DotNetCode
{
    /// <summary>
    /// 文本日志: 写到站点根下 Log/{名称}/yyyy-MM-dd.log, 每行一条, 带时间。
    /// 写日志出错时不抛异常, 以免影响业务。
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Static, so every instance in the process, whatever its log name, creates directories and
        /// appends through this one lock.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private readonly string logName;

        /// <summary>
        /// 默认日志 (Log/Default)
        /// </summary>
        public LogHelper()
            : this("Default")
        {
        }

        /// <param name="logName">日志名 (子目录名), 不合法的文件名字符换成 "-"</param>
        public LogHelper(string logName)
        {
            // Null or empty becomes "Default"; anything else is trimmed first, so "  a/b " ends up
            // as "a-b" after the replacements below.
            string name = string.IsNullOrEmpty(logName) ? "Default" : logName.Trim();
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '-');
            }
            name = name.Replace('/', '-').Replace('\\', '-').Replace(':', '-');
            // A name of only whitespace trims to empty and falls back to "Default" here.
            this.logName = name.Length == 0 ? "Default" : name;
        }

        /// <summary>
        /// 日志目录
        /// </summary>
        public string LogDirectory
        {
            get
            {
                string root = HttpRuntime.AppDomainAppPath;
                // AppDomainAppPath is empty outside a hosted site, so tools and tests log under
                // the executable's base directory instead.
                if (string.IsNullOrEmpty(root))
                {
                    root = AppDomain.CurrentDomain.BaseDirectory;
                }
                return Path.Combine(Path.Combine(root, "Log"), logName);
            }
        }

        /// <summary>
        /// 写一条日志
        /// </summary>
        public void WriteLog(string message)
        {
            try
            {
                string dir = LogDirectory;
                lock (SyncRoot)
                {
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    // The file name follows the local calendar date, so each day starts a new file
                    // and earlier files are left untouched.
                    string file = Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                // 日志不可写时放弃这一条
            }
        }
    }
}
