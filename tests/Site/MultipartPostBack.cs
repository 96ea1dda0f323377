/*
 * Posts a WebForms postback as multipart/form-data for pages with a file-upload control: the field
 * set comes from SiteClient.PostBackForm for the chosen button, each field becomes a text part,
 * and one file part is appended at the end.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace GARMEREL.Tests.Site
{
    /// <summary>有文件域 (FileUpload) 的页面要用 multipart 回发, 像浏览器一样带上文件域 (没选文件时为空)</summary>
    public static class MultipartPostBack
    {
        /// <summary>
        /// With fileName empty and file null, a zero-byte file part is still sent, the way a
        /// browser sends an upload box with no file chosen.
        /// </summary>
        public static string Send(SiteClient c, string url, string button, IDictionary<string, string> fields, string fileField, string fileName = "", byte[] file = null)
        {
            var form = new MultipartFormDataContent();
            foreach (var p in form.Headers.ContentType.Parameters) // boundary 不加引号, 与浏览器相同 (Mono 的 ASP.NET 不认带引号的 boundary)
                if (p.Name == "boundary") p.Value = p.Value.Trim('"');
            foreach (var f in c.PostBackForm(url, button, fields)) form.Add(Text(f.Key, f.Value));
            var content = new ByteArrayContent(file ?? new byte[0]);
            // The names are quoted by hand because the header value is written out as given.
            content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + fileField + "\"", FileName = "\"" + fileName + "\"" };
            form.Add(content);
            return c.Post(url, form);
        }

        /// <summary>普通字段: 浏览器不给它 Content-Type (有 Content-Type 的部分会被当成文件)</summary>
        private static HttpContent Text(string name, string value)
        {
            var content = new ByteArrayContent(Encoding.UTF8.GetBytes(value));
            content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"" };
            return content;
        }
    }
}
