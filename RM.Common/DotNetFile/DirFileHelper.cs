/*
 * Wraps common file and directory operations on physical paths, passing each path through
 * FilePath.Local so backslash-separated paths also work where the system separator is a slash.
 * CreateDir and CreateFile instead resolve paths against the site root through FilePath.Dir and
 * FilePath.Site. Deletions and clearing do nothing when the target is missing, GetFileNames and
 * GetText throw, and CreateTxtFile reports any failure as -1.
 */
using System;
using System.IO;
using System.Text;

namespace RM.Common.DotNetFile
{
    /// <summary>
    /// 文件与目录操作
    /// </summary>
    public static class DirFileHelper
    {
        /// <summary>文件是否存在 (物理路径)</summary>
        public static bool IsExistFile(string filePath)
        {
            // A null or empty path counts as not existing and never reaches File.Exists.
            if (string.IsNullOrEmpty(filePath)) return false;
            return File.Exists(FilePath.Local(filePath));
        }

        /// <summary>目录是否存在 (物理路径)</summary>
        public static bool IsExistDirectory(string directoryPath)
        {
            if (string.IsNullOrEmpty(directoryPath)) return false;
            return Directory.Exists(FilePath.Local(directoryPath));
        }

        /// <summary>创建目录 (物理路径, 已存在时不做事)</summary>
        public static void CreateDirectory(string directoryPath)
        {
            // Directory.CreateDirectory also creates any missing parent directories and does
            // nothing if the directory already exists.
            Directory.CreateDirectory(FilePath.Local(directoryPath));
        }

        /// <summary>创建目录: 物理路径, 或相对站点根目录的路径 ("/Resources/ExamXml")</summary>
        public static void CreateDir(string dir)
        {
            Directory.CreateDirectory(FilePath.Dir(dir));
        }

        /// <summary>删除目录及其中全部内容</summary>
        public static void DeleteDirectory(string directoryPath)
        {
            string dir = FilePath.Local(directoryPath);
            // Deletion is recursive and removes every file and subdirectory beneath the directory.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>清空目录 (删掉其中的文件和子目录, 保留目录本身)</summary>
        public static void ClearDirectory(string directoryPath)
        {
            string dir = FilePath.Local(directoryPath);
            if (!Directory.Exists(dir)) return;
            // Files are removed first, then each subdirectory recursively, so the directory itself
            // survives empty.
            foreach (string file in Directory.GetFiles(dir)) File.Delete(file);
            foreach (string sub in Directory.GetDirectories(dir)) Directory.Delete(sub, true);
        }

        /// <summary>删除文件 (物理路径)</summary>
        public static void DeleteFile(string filePath)
        {
            string file = FilePath.Local(filePath);
            if (File.Exists(file)) File.Delete(file);
        }

        /// <summary>目录下的文件 (完整路径)</summary>
        public static string[] GetFileNames(string directoryPath)
        {
            string dir = FilePath.Local(directoryPath);
            // Unlike the delete methods, this method treats a missing directory as an error; the
            // exception carries the path as it was passed in.
            if (!Directory.Exists(dir)) throw new DirectoryNotFoundException(directoryPath);
            return Directory.GetFiles(dir);
        }

        /// <summary>
        /// 创建 (覆盖) 文本文件, UTF-8; 路径相对站点根目录 ("Resources\\htm\\a.html", "/Home.html")
        /// </summary>
        public static void CreateFile(string filePath, string content)
        {
            string file = FilePath.Site(filePath);
            string dir = Path.GetDirectoryName(file);
            // The parent directory is created first, so writing to a new folder such as
            // "Resources\\htm\\a.html" succeeds. Content is written as UTF-8 without a byte order
            // mark.
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(file, content ?? "", new UTF8Encoding(false));
        }

        /// <summary>
        /// 写文本文件 (物理路径); 返回 1 成功, -1 失败
        /// </summary>
        /// <param name="append">true 追加, false 覆盖</param>
        public static int CreateTxtFile(string content, string filePath, Encoding encoding, bool append)
        {
            try
            {
                string file = FilePath.Local(filePath);
                string dir = Path.GetDirectoryName(file);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                // When append is true the content is added to the end of an existing file; when
                // false the file is replaced. A null encoding falls back to UTF-8.
                using (StreamWriter writer = new StreamWriter(file, append, encoding ?? Encoding.UTF8))
                {
                    writer.Write(content ?? "");
                }
                return 1;
            }
            catch (Exception)
            {
                // Any failure, such as a locked file or denied access, is reduced to -1 without
                // detail.
                return -1;
            }
        }

        /// <summary>读整个文本文件 (UTF-8)</summary>
        public static string GetText(string filePath)
        {
            return File.ReadAllText(FilePath.Local(filePath), Encoding.UTF8);
        }

        /// <summary>按行读文本文件, 每行后接 "\r\n" (调用方去掉 "\n\r" 即去掉空行); 文件不存在时返回 ""</summary>
        public static string GetTextAppend(string filePath)
        {
            string file = FilePath.Local(filePath);
            if (!File.Exists(file)) return "";
            StringBuilder sb = new StringBuilder();
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                sb.Append(line).Append("\r\n");
            return sb.ToString();
        }

        /// <summary>覆盖写入文本文件</summary>
        public static void WriteText(string filePath, string content, Encoding encoding)
        {
            // Unlike CreateTxtFile, this method does not create the parent directory and does not
            // catch errors.
            File.WriteAllText(FilePath.Local(filePath), content ?? "", encoding ?? Encoding.UTF8);
        }
    }
}
