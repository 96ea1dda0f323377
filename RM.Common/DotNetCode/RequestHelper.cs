/*
 * Reads client details from the current HttpContext. GetIP takes an address from the forwarding
 * header, then REMOTE_ADDR, then UserHostAddress, and normalizes loopback and IPv4-mapped forms.
 * GetScriptUrl returns the URL-encoded raw URL for use as a return address.
 */
using System;
using System.Net;
using System.Web;

namespace RM.Common.DotNetCode
{
    /// <summary>
    /// 当前请求的信息
    /// </summary>
    public static class RequestHelper
    {
        /// <summary>
        /// 客户端 IP: 先取代理头 X-Forwarded-For 的第一个合法地址, 再取 REMOTE_ADDR。
        /// IPv6 回环 (::1) 和 IPv4 映射地址转成 IPv4 写法。
        /// </summary>
        public static string GetIP()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                // Outside a request, such as in background work or tests, the loopback address is
                // reported rather than null.
                return "127.0.0.1";
            }
            HttpRequest request = context.Request;
            string ip = null;
            string forwarded = request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrEmpty(forwarded))
            {
                foreach (string part in forwarded.Split(','))
                {
                    IPAddress address;
                    if (IPAddress.TryParse(part.Trim(), out address))
                    {
                        ip = part.Trim();
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(ip))
            {
                ip = request.ServerVariables["REMOTE_ADDR"];
            }
            if (string.IsNullOrEmpty(ip))
            {
                ip = request.UserHostAddress;
            }
            if (string.IsNullOrEmpty(ip) || ip == "::1")
            {
                return "127.0.0.1";
            }
            if (ip.StartsWith("::ffff:", StringComparison.OrdinalIgnoreCase))
            {
                ip = ip.Substring(7);
            }
            return ip;
        }

        /// <summary>
        /// 当前网址 (路径和查询串, 已作网址编码), 用于登录后跳回: "/Index.htm?url=" + GetScriptUrl
        /// </summary>
        public static string GetScriptUrl
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    return "";
                }
                // RawUrl holds both path and query; encoding it lets the result sit as one query
                // value without splitting the outer query string.
                return HttpUtility.UrlEncode(context.Request.RawUrl);
            }
        }
    }
}
