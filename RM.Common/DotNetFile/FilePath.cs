/*
 * Normalises path text for the other file helpers. Local swaps backslashes for slashes where the
 * separator is a slash, Site anchors a relative or site-style path at the web application's root,
 * and Dir chooses between the two for directories. Outside a running web application SiteRoot is
 * null, and Site returns the normalised path unchanged.
 */
using System.IO;
using System.Web;

namespace RM.Common.DotNetFile
{
    /// <summary>
    /// 路径整理: 调用方写的是 Windows 路径 ("a\\b.html") 或站点路径 ("/Resources/..", "~/..")
    /// </summary>
    internal static class FilePath
    {
        /// <summary>
        /// 在本机可用的物理路径 (把 \ 换成本机分隔符)
        /// </summary>
        public static string Local(string path)
        {
            if (string.IsNullOrEmpty(path)) return path;
            // On Windows the path is returned as given, so mixed separators stay as written.
            if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
            return path;
        }

        private static string SiteRoot
        {
            get
            {
                if (HttpRuntime.AppDomainAppId != null && HttpRuntime.AppDomainAppPath != null)
                    return HttpRuntime.AppDomainAppPath;
                return null;
            }
        }

        /// <summary>
        /// 站点路径转物理路径: "~/a"、"/a"、"a" 都相对站点根目录; 已经是站点下的物理路径则不变.
        /// 站点外 (没有 HttpRuntime) 原样返回.
        /// </summary>
        public static string Site(string path)
        {
            path = Local(path);
            if (string.IsNullOrEmpty(path)) return path;
            string root = SiteRoot;
            if (root == null) return path;
            string rootLocal = Local(root);
            // A path already under the site root, with or without its trailing separator, is
            // returned as is instead of being joined to the root again.
            if (path.StartsWith(rootLocal) || path.StartsWith(rootLocal.TrimEnd('/', '\\'))) return path;
            // On Windows a drive-rooted path such as "D:\\data" is kept as is, while a path
            // starting with a slash is treated as site-relative.
            if (Path.DirectorySeparatorChar == '\\' && Path.IsPathRooted(path) && !path.StartsWith("\\") && !path.StartsWith("/")) return path;
            // "~/Resources/a" and "/Resources/a" both become "Resources/a" before being joined to
            // the root.
            string rel = path.TrimStart('~').TrimStart('/', '\\');
            return Path.Combine(rootLocal, rel);
        }

        /// <summary>
        /// 目录: 存在的物理目录原样用, 否则按站点路径解释
        /// </summary>
        public static string Dir(string path)
        {
            string local = Local(path);
            if (string.IsNullOrEmpty(local)) return local;
            if (local.StartsWith("~")) return Site(local);
            string parent = Path.GetDirectoryName(local.TrimEnd('/', '\\'));
            // A rooted path is kept when it exists, or when its parent exists and is not the path
            // root. Otherwise "/Resources/ExamXml" maps under the site root.
            if (Path.IsPathRooted(local) && (Directory.Exists(local) || (parent != null && parent != Path.GetPathRoot(local) && Directory.Exists(parent)))) return local;
            return Site(local);
        }
    }
}
