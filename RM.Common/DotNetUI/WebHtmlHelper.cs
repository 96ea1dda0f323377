/*
 * Fetches a page over HTTP GET as a string and strips HTML down to plain text. GetWebHtml turns
 * site-relative addresses into absolute ones using the current request's host and application
 * path. It decodes the body with the charset named in Content-Type, otherwise UTF-8, and turns
 * every failure into an empty string. TrimHtml uses regular expressions in a fixed order: script
 * and style blocks, then tags, then entities, then whitespace.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace RM.Common.DotNetUI
{
    /// <summary>
    /// 取网页内容, 去 HTML 标记
    /// </summary>
    public static class WebHtmlHelper
    {
        /// <summary>
        /// 以 GET 取网址的内容 (按响应头的字符集解码, 默认 UTF-8)。
        /// 以 "/" 或 "~/" 开头的网址相对于当前站点。失败时返回空串。
        /// </summary>
        public static string GetWebHtml(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return "";
            }
            try
            {
                HttpContext context = HttpContext.Current;
                if (context != null && (url.StartsWith("/") || url.StartsWith("~/")))
                {
                    url = context.Request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.ToAbsolute(url.StartsWith("~") ? url : "~" + url);
                }
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.Timeout = 30000;
                request.UserAgent = "Mozilla/5.0 (compatible; GARMEREL)";
                // GetResponse throws WebException for error status codes, so these also end in the
                // catch and give "".
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    Encoding encoding = Encoding.UTF8;
                    // 只认响应头写明的 charset (没写时 CharacterSet 报 ISO-8859-1, 不是默认的 UTF-8)
                    int charset = (response.ContentType ?? "").IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                    if (charset >= 0)
                    {
                        try
                        {
                            // Takes the text after "charset=" (8 characters), cuts it at ";" and
                            // strips quotes and spaces: 'text/html; charset="gbk"' gives gbk; an
                            // unknown name throws ArgumentException and UTF-8 stays.
                            encoding = Encoding.GetEncoding(response.ContentType.Substring(charset + 8).Split(';')[0].Trim('"', ' '));
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                    using (StreamReader reader = new StreamReader(stream, encoding))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 去掉脚本、样式和所有标记, 还原实体, 空白合成一个空格
        /// </summary>
        public static string TrimHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return "";
            }
            // Script and style blocks are removed with their contents before the general tag
            // strip, otherwise their code would remain as text; \1 requires the matching closing
            // tag, and the lazy match stops at the first one.
            string text = Regex.Replace(html, @"<(script|style)[^>]*>[\s\S]*?</\1>", "", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            // Entities are decoded only after tags are gone, so "&lt;b&gt;" stays as the text
            // "<b>"; non-breaking spaces become ordinary spaces.
            text = HttpUtility.HtmlDecode(text).Replace('\u00A0', ' ');
            // Runs of whitespace, including line breaks, become one space.
            text = Regex.Replace(text, @"\s+", " ");
            return text.Trim();
        }
    }
}
