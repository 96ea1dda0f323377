using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace GARMEREL.Tests.Site
{
    /// <summary>有文件域 (FileUpload) 的页面要用 multipart 回发, 像浏览器一样带上文件域 (没选文件时为空)</summary>
    public static class MultipartPostBack
    {
        public static string Send(SiteClient c, string url, string button, IDictionary<string, string> fields, string fileField, string fileName = "", byte[] file = null)
        {
            var form = new MultipartFormDataContent();
            foreach (var f in SiteClient.HiddenFields(c.Get(url)))
                if (!fields.ContainsKey(f.Key)) form.Add(Text(f.Value), f.Key);
            if (button != null) form.Add(Text(button), "__EVENTTARGET");
            foreach (var f in fields) form.Add(Text(f.Value), f.Key);
            var content = new ByteArrayContent(file ?? new byte[0]);
            content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + fileField + "\"", FileName = "\"" + fileName + "\"" };
            form.Add(content);
            return c.Post(url, form);
        }

        /// <summary>普通字段: 浏览器不给它 Content-Type (有 Content-Type 的部分会被当成文件)</summary>
        private static HttpContent Text(string value)
        {
            var content = new ByteArrayContent(Encoding.UTF8.GetBytes(value));
            content.Headers.ContentType = null;
            return content;
        }
    }
}
