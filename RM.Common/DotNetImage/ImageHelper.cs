/*
 * Saves an uploaded image after checking that it is present, at most 2 MB, has an image extension
 * and starts with a known image signature. Failures return the same short codes as the general
 * upload helper. IsImage restores the stream position, so the later save still writes the whole
 * file.
 */
using System;
using System.IO;
using System.Web;

namespace RM.Common.DotNetImage
{
    /// <summary>
    /// 图片上传
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>允许的图片扩展名</summary>
        public static readonly string[] AllowExtensions = { "jpg", "jpeg", "gif", "png", "bmp" };

        /// <summary>图片最大字节数 (2M)</summary>
        public const int MaxSize = 2 * 1024 * 1024;

        /// <summary>
        /// 保存上传的图片
        /// </summary>
        /// <param name="file">上传的文件</param>
        /// <param name="directory">保存目录 (物理路径)</param>
        /// <param name="fileName">保存的文件名 (不含扩展名); 为空时自动生成</param>
        /// <returns>"1" 没有文件, "2" 超过 2M, "3" 不是图片; 成功时返回保存的文件名</returns>
        public static string UploadImage(HttpPostedFile file, string directory, string fileName)
        {
            if (file == null || file.ContentLength <= 0 || string.IsNullOrEmpty(file.FileName)) return "1";
            if (file.ContentLength > MaxSize) return "2";
            string ext = Path.GetExtension(file.FileName).TrimStart('.').ToLowerInvariant();
            // Both checks must pass: a text file renamed with a ".jpg" extension fails the header
            // check and returns "3".
            if (Array.IndexOf(AllowExtensions, ext) < 0 || !IsImage(file.InputStream)) return "3";
            // Generated names follow the same timestamp-plus-random-number pattern as in
            // UploadHelper.
            string name = (string.IsNullOrEmpty(fileName) ? DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(1000, 9999) : fileName) + "." + ext;
            string dir = ImgOperate.Local(directory);
            Directory.CreateDirectory(dir);
            file.SaveAs(Path.Combine(dir, name));
            return name;
        }

        /// <summary>按文件头判断是否图片 (jpg/gif/png/bmp)</summary>
        internal static bool IsImage(Stream stream)
        {
            if (stream == null || !stream.CanRead) return false;
            // Only the first four bytes are read, and the position is put back when the stream can
            // seek, so SaveAs starts from the first byte.
            long pos = stream.CanSeek ? stream.Position : 0;
            byte[] head = new byte[4];
            int read = stream.Read(head, 0, 4);
            if (stream.CanSeek) stream.Position = pos;
            // Only the first two bytes of each signature are compared, so a stream shorter than
            // two bytes cannot match and is rejected.
            if (read < 2) return false;
            if (head[0] == 0xFF && head[1] == 0xD8) return true;              // jpg
            if (head[0] == (byte)'G' && head[1] == (byte)'I') return true;    // gif
            if (head[0] == 0x89 && head[1] == (byte)'P') return true;         // png
            if (head[0] == (byte)'B' && head[1] == (byte)'M') return true;    // bmp
            return false;
        }
    }
}
