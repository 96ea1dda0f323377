/*
 * Writes and reads HttpOnly cookies with path "/" on the current HTTP context, URL-encoding values
 * on write and decoding them on read. GetCookie checks the response before the request, so a value
 * written earlier in the same request is read back at once. Outside a request, writing does
 * nothing and reading gives "".
 */
using System;
using System.Web;

namespace RM.Common.DotNetBean
{
    /// <summary>
    /// Cookie 读写
    /// </summary>
    public static class CookieHelper
    {
        /// <summary>
        /// 写 Cookie (会话 Cookie)
        /// </summary>
        public static void WriteCookie(string strName, string strValue)
        {
            WriteCookie(strName, strValue, 0);
        }

        /// <summary>
        /// 写 Cookie
        /// </summary>
        /// <param name="expires">有效时间 (分钟), 0 表示浏览器关闭即失效</param>
        public static void WriteCookie(string strName, string strValue, int expires)
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return;
            // An incoming cookie of the same name is reused and its value overwritten.
            HttpCookie cookie = context.Request.Cookies[strName] ?? new HttpCookie(strName);
            cookie.Value = HttpUtility.UrlEncode(strValue ?? "");
            cookie.Path = "/";
            cookie.HttpOnly = true;
            // With expires 0 or negative, no expiry is set, so the browser drops the cookie when
            // it closes.
            if (expires > 0)
                cookie.Expires = DateTime.Now.AddMinutes(expires);
            context.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 读 Cookie, 没有时返回 ""
        /// </summary>
        public static string GetCookie(string strName)
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return "";
            // 本次请求中刚写入的值优先
            if (Array.IndexOf(context.Response.Cookies.AllKeys, strName) >= 0)
                return HttpUtility.UrlDecode(context.Response.Cookies[strName].Value ?? "");
            HttpCookie cookie = context.Request.Cookies[strName];
            if (cookie == null || cookie.Value == null) return "";
            return HttpUtility.UrlDecode(cookie.Value);
        }
    }
}
