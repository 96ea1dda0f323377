/*
 * Saves an uploaded file after checking that it exists, fits the size limit and has an allowed
 * extension. Each failure is reported as a short code string instead of an exception.
 */
using System;
using System.IO;
using System.Web;

namespace RM.Common.DotNetFile
{
    /// <summary>
    /// 保存上传的文件
    /// </summary>
    public static class UploadHelper
    {
        /// <summary>
        /// 保存上传文件
        /// </summary>
        /// <param name="file">上传的文件</param>
        /// <param name="directory">保存目录 (物理路径)</param>
        /// <param name="fileName">保存的文件名 (不含扩展名); 为空时自动生成</param>
        /// <param name="allowExtensions">允许的扩展名, 逗号分隔 ("xls,xlsx"); 为空不限</param>
        /// <param name="maxSize">最大字节数; 小于等于 0 不限</param>
        /// <returns>"1" 没有文件, "2" 文件过大, "3" 类型不允许; 成功时返回保存的文件名</returns>
        public static string UploadFile(HttpPostedFile file, string directory, string fileName, string allowExtensions, int maxSize)
        {
            if (file == null || file.ContentLength <= 0 || string.IsNullOrEmpty(file.FileName)) return "1";
            if (maxSize > 0 && file.ContentLength > maxSize) return "2";
            // The extension is taken in lower case without its dot, so "Report.XLSX" gives "xlsx"
            // and a name with no extension gives "".
            string ext = Path.GetExtension(file.FileName).TrimStart('.').ToLowerInvariant();
            if (!IsAllowed(ext, allowExtensions)) return "3";
            // When no name is given, one is built from a 17-digit timestamp down to milliseconds,
            // followed by a random number from 1000 to 9999.
            string name = (string.IsNullOrEmpty(fileName) ? DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 9999) : fileName) + "." + ext;
            string dir = FilePath.Local(directory);
            Directory.CreateDirectory(dir);
            file.SaveAs(Path.Combine(dir, name));
            return name;
        }

        internal static bool IsAllowed(string ext, string allowExtensions)
        {
            // With no list, every non-empty extension is allowed, so files without an extension
            // are still refused.
            if (string.IsNullOrEmpty(allowExtensions)) return ext.Length > 0;
            // Entries may be separated by commas, pipes or semicolons, with or without a leading
            // dot, so ".XLS|xlsx" accepts both xls and xlsx.
            foreach (string allow in allowExtensions.Split(',', '|', ';'))
                if (allow.Trim().TrimStart('.').Equals(ext, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }
    }
}
