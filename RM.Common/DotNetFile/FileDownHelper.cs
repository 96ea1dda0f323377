/*
 * Writes a file into an HTTP response as an attachment in one of three ways: all at once, in fixed
 * 100 KB chunks, or at a capped rate that can resume from a Range header. Each way clears the
 * response, then sets an octet-stream content type, a Content-Disposition built by
 * ContentDisposition and a Content-Length before any body bytes. DownLoadold and DownLoad map a
 * site path through the current context, while ResponseFile takes a physical path and explicit
 * request and response objects.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;

namespace RM.Common.DotNetFile
{
    /// <summary>
    /// 文件下载 (写到当前响应)
    /// </summary>
    public static class FileDownHelper
    {
        private static string ContentDisposition(string fileName)
        {
            // The file name is URL path encoded so names with spaces survive in the header; for
            // example, "a b.zip" becomes "a%20b.zip".
            return "attachment; filename=" + HttpUtility.UrlPathEncode(fileName);
        }

        /// <summary>
        /// 普通下载: 整个文件一次写出 (filePath 为站点路径, 如 /Resources/a.zip)
        /// </summary>
        public static void DownLoadold(string filePath)
        {
            HttpContext context = HttpContext.Current;
            string file = context.Server.MapPath(filePath);
            if (!File.Exists(file)) throw new FileNotFoundException(filePath);
            HttpResponse response = context.Response;
            // Clearing removes anything already buffered for the page, so the file bytes form the
            // whole body.
            response.Clear();
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", ContentDisposition(Path.GetFileName(file)));
            response.AddHeader("Content-Length", new FileInfo(file).Length.ToString());
            response.WriteFile(file);
            response.Flush();
        }

        /// <summary>
        /// 分块下载: 每次写出 100KB, 客户端断开即停 (filePath 为站点路径)
        /// </summary>
        public static void DownLoad(string filePath)
        {
            HttpContext context = HttpContext.Current;
            string file = context.Server.MapPath(filePath);
            if (!File.Exists(file)) throw new FileNotFoundException(filePath);
            HttpResponse response = context.Response;
            const int chunk = 102400;
            byte[] buffer = new byte[chunk];
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                response.Clear();
                // With buffering off, each Flush sends its chunk straight to the client instead of
                // holding the whole file in memory.
                response.Buffer = false;
                response.ContentType = "application/octet-stream";
                response.AddHeader("Content-Disposition", ContentDisposition(Path.GetFileName(file)));
                response.AddHeader("Content-Length", fs.Length.ToString());
                int read;
                // The loop also stops as soon as the client disconnects, leaving the rest of the
                // file unsent without an error.
                while ((read = fs.Read(buffer, 0, chunk)) > 0 && response.IsClientConnected)
                {
                    response.OutputStream.Write(buffer, 0, read);
                    response.Flush();
                }
            }
        }

        /// <summary>
        /// 限速下载, 支持断点续传 (Range 请求头)
        /// </summary>
        /// <param name="fileName">下载时显示的文件名</param>
        /// <param name="fullPath">物理路径</param>
        /// <param name="speed">每秒字节数</param>
        /// <returns>是否写完</returns>
        public static bool ResponseFile(HttpRequest request, HttpResponse response, string fileName, string fullPath, long speed)
        {
            if (!File.Exists(fullPath)) return false;
            // A zero or negative speed falls back to 1 MB per second.
            if (speed <= 0) speed = 1024 * 1024;
            try
            {
                using (FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    long length = fs.Length;
                    long start = 0;
                    string range = request.Headers["Range"];
                    response.Clear();
                    response.Buffer = false;
                    response.AddHeader("Accept-Ranges", "bytes");
                    if (!string.IsNullOrEmpty(range) && range.StartsWith("bytes="))
                    {
                        // Only the start of the first range is used: "bytes=500-999" and
                        // "bytes=500-" both resume from byte 500 and send to the end of the file.
                        string first = range.Substring(6).Split(',')[0].Split('-')[0];
                        long.TryParse(first, out start);
                        // An unparsable, negative or past-the-end start means the whole file is
                        // sent with a normal status. A suffix range such as "bytes=-500" parses an
                        // empty start and also sends everything.
                        if (start < 0 || start >= length) start = 0;
                        if (start > 0)
                        {
                            response.StatusCode = 206;
                            response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", start, length - 1, length));
                        }
                    }
                    response.ContentType = "application/octet-stream";
                    response.AddHeader("Content-Length", (length - start).ToString());
                    response.AddHeader("Content-Disposition", ContentDisposition(fileName));
                    fs.Seek(start, SeekOrigin.Begin);

                    // Each packet is a tenth of the speed, kept between 1 KB and 1 MB. At 200000
                    // bytes per second a packet is 20000 bytes, sent about ten times a second.
                    int pack = (int)Math.Min(Math.Max(speed / 10, 1024), 1024 * 1024);
                    byte[] buffer = new byte[pack];
                    int read;
                    while ((read = fs.Read(buffer, 0, pack)) > 0)
                    {
                        if (!response.IsClientConnected) return false;
                        DateTime began = DateTime.Now;
                        response.OutputStream.Write(buffer, 0, read);
                        response.Flush();
                        // 每包用时至少 pack/speed 秒
                        int wait = (int)(read * 1000L / speed - (DateTime.Now - began).TotalMilliseconds);
                        if (wait > 0) Thread.Sleep(wait);
                    }
                }
                return true;
            }
            catch (HttpException)
            {
                // Only HttpException is turned into false; other exceptions, such as file access
                // errors, reach the caller.
                return false;
            }
        }
    }
}
