/*
 * Provides file-level shortcuts that forward existence checks and deletion to DirFileHelper, plus
 * a formatter that turns byte counts into readable sizes.
 */
using System.IO;

namespace RM.Common.DotNetFile
{
    /// <summary>
    /// 文件工具
    /// </summary>
    public static class FileHelper
    {
        /// <summary>文件是否存在</summary>
        public static bool IsExistFile(string filePath)
        {
            return DirFileHelper.IsExistFile(filePath);
        }

        /// <summary>删除文件</summary>
        public static void DeleteFile(string filePath)
        {
            DirFileHelper.DeleteFile(filePath);
        }

        /// <summary>
        /// 文件大小 (字节) 写成便于阅读的形式: 512 B, 1.5 KB, 2.25 MB, 1.02 GB
        /// </summary>
        public static string CountSize(long size)
        {
            // Each unit is tried in turn, stepping by 1024, with up to two decimals. 1536 gives
            // "1.5 KB" and 1048576 gives "1 MB", because the "0.##" format drops trailing zeros.
            if (size < 1024) return size + " B";
            double kb = size / 1024.0;
            if (kb < 1024) return kb.ToString("0.##") + " KB";
            double mb = kb / 1024.0;
            if (mb < 1024) return mb.ToString("0.##") + " MB";
            return (mb / 1024.0).ToString("0.##") + " GB";
        }
    }
}
