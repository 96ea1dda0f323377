// 替身共用 (plain stand-in helper, 不代替任何外部服务): 把外部服务的网址接管到本站上替身的地址。
// 本进程里 WebRequest.Create(以接管的网址开头的地址) 得到发往本站 (当前请求的主机) 上替身地址的 HttpWebRequest,
// 网址余下的部分 (路径, 查询串) 原样接在替身地址后面; 调用方照样把它当 HttpWebRequest 用。
// 由各替身的 IHttpModule 启用 (Web.config system.web/httpModules), 替身地址由 system.web/httpHandlers 交给替身。
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;

namespace Stubs
{
    public class StandInAddress : IWebRequestCreate
    {
        private static readonly List<string> registered = new List<string>();
        private readonly string address, localPath;

        private StandInAddress(string address, string localPath)
        {
            this.address = address;
            this.localPath = localPath;
        }

        /// <summary>把网址 address (如 https://www.paypal.com/cgi-bin/webscr) 接管到本站的 localPath (如 /PayPal/webscr)</summary>
        public static void Register(string address, string localPath)
        {
            if (string.IsNullOrEmpty(address)) return;
            address = new Uri(address).AbsoluteUri.TrimEnd('/');
            lock (registered)
            {
                if (registered.Contains(address)) return;
                if (WebRequest.RegisterPrefix(address, new StandInAddress(address, localPath))) registered.Add(address);
            }
        }

        public WebRequest Create(Uri uri)
        {
            HttpContext context = HttpContext.Current;
            if (context == null) throw new WebException("替身地址只能在网站的请求里调用: " + uri);
            string rest = uri.AbsoluteUri.Length > address.Length ? uri.AbsoluteUri.Substring(address.Length) : "";
            return WebRequest.CreateDefault(new Uri(context.Request.Url, localPath + rest));
        }
    }
}
