// 替身 (plain stand-in): 代替 Word 转文本的外部服务 co2p.valtador.com (试题 Word 导入, Training/ExamImportWord/ExamImportWordSever_.ashx
// 用 WebRequest 把 Word 文件 POST 到 http://co2p.valtador.com/server/Word2Text.ashx, 回答 zip 的相对路径, 再用 WebClient 下载该 zip;
// zip 里是 "<zip 名>.doc.txt", 即文档的文字)。不是该服务的代码: 本站进程内接管这个网址 (WebRequest.RegisterPrefix),
// 转换交给 LibreOffice (soffice --convert-to txt, 见 OfficeInterop/LibreOffice.cs), zip 只存在内存里。
// 在 Web.config 的 system.web/httpModules 里加 <add name="Word2Text" type="Word2Text.Word2TextModule, Stubs" /> 即启用。
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Word2Text
{
    /// <summary>启用替身: 把 http://co2p.valtador.com/ 的请求交给 Word2TextRequest</summary>
    public class Word2TextModule : IHttpModule
    {
        private static bool registered;
        private static readonly object sync = new object();

        public void Init(HttpApplication context)
        {
            lock (sync)
            {
                if (!registered)
                    registered = WebRequest.RegisterPrefix(Word2TextRequest.Host, new Word2TextRequest.Creator());
            }
        }

        public void Dispose() { }
    }

    /// <summary>
    /// POST server/Word2Text.ashx (multipart, 文件域 Filedata): 回答 "files/&lt;编号&gt;.zip", 转换失败时回答 "Err:原因";
    /// GET files/&lt;编号&gt;.zip: 该 zip; 其他地址: 404
    /// </summary>
    public class Word2TextRequest : WebRequest
    {
        public const string Host = "http://co2p.valtador.com/";
        private static readonly Dictionary<string, byte[]> zips = new Dictionary<string, byte[]>();

        public class Creator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri) { return new Word2TextRequest(uri); }
        }

        private readonly Uri uri;
        private readonly MemoryStream body = new KeepOpenStream();
        private WebHeaderCollection headers = new WebHeaderCollection();

        public Word2TextRequest(Uri uri) { this.uri = uri; Method = "GET"; Timeout = 100000; }

        public override Uri RequestUri { get { return uri; } }
        public override string Method { get; set; }
        public override WebHeaderCollection Headers { get { return headers; } set { headers = value; } }
        public override string ContentType { get; set; }
        public override long ContentLength { get; set; }
        public override ICredentials Credentials { get; set; }
        public override bool UseDefaultCredentials { get; set; }
        public override IWebProxy Proxy { get; set; }
        public override bool PreAuthenticate { get; set; }
        /// <summary>
        /// Timeout is only stored and GetResponse never applies it, so the conversion runs to the
        /// end however long it takes, unlike HttpWebRequest, which stops with a WebException of
        /// status Timeout once the limit passes.
        /// </summary>
        public override int Timeout { get; set; }
        public override Stream GetRequestStream() { return body; }

        public override WebResponse GetResponse()
        {
            string path = uri.AbsolutePath.TrimStart('/');
            if (Method == "POST" && path.Equals("server/Word2Text.ashx", StringComparison.OrdinalIgnoreCase))
                return new Word2TextResponse(uri, Encoding.UTF8.GetBytes(Convert(body.ToArray())), "text/plain");
            byte[] zip;
            lock (zips)
                zips.TryGetValue(path, out zip);
            if (zip == null)
                throw new WebException("404 Not Found: " + uri, WebExceptionStatus.ProtocolError);
            return new Word2TextResponse(uri, zip, "application/zip");
        }

        /// <summary>取出上传的文件, 转成 UTF-8 文本, 打成 zip</summary>
        private string Convert(byte[] data)
        {
            int head = IndexOf(data, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
            int boundaryEnd = IndexOf(data, Encoding.ASCII.GetBytes("\r\n"), 0);
            if (head < 0 || boundaryEnd < 0) return "Err:没有文件";
            byte[] closing = Encoding.ASCII.GetBytes("\r\n" + Encoding.ASCII.GetString(data, 0, boundaryEnd));
            int end = IndexOf(data, closing, head + 4);
            if (end < 0) return "Err:文件不完整";
            string disposition = Encoding.UTF8.GetString(data, 0, head);
            int fn = disposition.IndexOf("filename=\"", StringComparison.Ordinal);
            string ext = fn < 0 ? ".doc" : Path.GetExtension(disposition.Substring(fn + 10).Split('"')[0]);
            string id = Guid.NewGuid().ToString("N");
            string work = Path.Combine(Path.GetTempPath(), "word2text_" + id);
            Directory.CreateDirectory(work);
            try
            {
                string source = Path.Combine(work, id + (string.IsNullOrEmpty(ext) ? ".doc" : ext));
                using (FileStream fs = File.Create(source))
                    fs.Write(data, head + 4, end - head - 4);
                string target = Path.Combine(work, id + ".txt");
                Microsoft.Office.Interop.LibreOffice.Convert(source, target, "\"txt:Text (encoded):UTF8\"");
                byte[] zip = StoredZip(id + ".doc.txt", File.ReadAllBytes(target));
                lock (zips)
                    zips["files/" + id + ".zip"] = zip;
                return "files/" + id + ".zip";
            }
            catch (Exception ex)
            {
                return "Err:" + ex.Message;
            }
            finally
            {
                try { Directory.Delete(work, true); } catch (IOException) { }
            }
        }

        private static int IndexOf(byte[] data, byte[] find, int from)
        {
            for (int i = from; i <= data.Length - find.Length; i++)
            {
                int k = 0;
                while (k < find.Length && data[i + k] == find[k]) k++;
                if (k == find.Length) return i;
            }
            return -1;
        }

        /// <summary>一个文件的 zip (不压缩, stored)</summary>
        private static byte[] StoredZip(string name, byte[] content)
        {
            byte[] n = Encoding.UTF8.GetBytes(name);
            uint crc = Crc32(content);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0x04034b50u); w.Write((ushort)20); w.Write((ushort)0x0800); w.Write((ushort)0); w.Write(0u);
            w.Write(crc); w.Write(content.Length); w.Write(content.Length); w.Write((ushort)n.Length); w.Write((ushort)0);
            w.Write(n); w.Write(content);
            int central = (int)ms.Position;
            w.Write(0x02014b50u); w.Write((ushort)20); w.Write((ushort)20); w.Write((ushort)0x0800); w.Write((ushort)0); w.Write(0u);
            w.Write(crc); w.Write(content.Length); w.Write(content.Length); w.Write((ushort)n.Length);
            w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0); w.Write(0u); w.Write(0u);
            w.Write(n);
            int size = (int)ms.Position - central;
            w.Write(0x06054b50u); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)1); w.Write((ushort)1);
            w.Write(size); w.Write(central); w.Write((ushort)0);
            w.Flush();
            return ms.ToArray();
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return ~crc;
        }

        /// <summary>调用方写完会 Close, 内容仍要留着</summary>
        private class KeepOpenStream : MemoryStream
        {
            protected override void Dispose(bool disposing) { }
        }
    }

    public class Word2TextResponse : WebResponse
    {
        private readonly Uri uri;
        private readonly byte[] data;
        private readonly string type;
        private readonly WebHeaderCollection headers = new WebHeaderCollection();

        public Word2TextResponse(Uri uri, byte[] data, string type) { this.uri = uri; this.data = data; this.type = type; }

        public override Stream GetResponseStream() { return new MemoryStream(data, false); }
        /// <summary>
        /// This setter ignores the value it is given, as the ContentType setter below does, while
        /// the base WebResponse setters throw NotSupportedException.
        /// </summary>
        public override long ContentLength { get { return data.Length; } set { } }
        public override string ContentType { get { return type; } set { } }
        public override Uri ResponseUri { get { return uri; } }
        public override WebHeaderCollection Headers { get { return headers; } }
        /// <summary>
        /// Close does nothing here, and each GetResponseStream call still returns a new stream over
        /// the same array.
        /// </summary>
        public override void Close() { }
    }
}
