// 替身 (plain stand-in): 代替 PayPal 的 IPN 校验地址 https://www.paypal.com/cgi-bin/webscr, 不是 PayPal 的代码。
// 调用方: Mall/Alipay/notify_url_paypal.aspx 把收到的 IPN 回调正文 (returnurl_paypail.aspx 把返回的参数) 加上 "&cmd=_notify-validate" POST 到这个地址,
// 回答 "VERIFIED" 才记为已付。PayPal 对不是它发出的通知回答 "INVALID"; 这个替身不发通知, 所以都回答 "INVALID",
// 只有测试自己用 Com.Alipay.PaymentLedger.MarkPaid(invoice) 标为已付的订单回答 "VERIFIED"。
// Web.config: httpModules 加 PayPal.PayPalIpnModule (把该网址接管到本站的 /PayPal/webscr),
// httpHandlers 加 path="PayPal/*" 的 PayPal.PayPalIpnHandler。真实部署时去掉这两项。
using System.Web;
using Com.Alipay;
using Stubs;

namespace PayPal
{
    /// <summary>启用替身: 把 PayPal 的 IPN 校验地址接管到本站</summary>
    public class PayPalIpnModule : IHttpModule
    {
        public const string Address = "https://www.paypal.com/cgi-bin/webscr";

        public void Init(HttpApplication context)
        {
            StandInAddress.Register(Address, "/PayPal/webscr");
        }

        public void Dispose() { }
    }

    public class PayPalIpnHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            bool verified = request.HttpMethod == "POST" && request.Form["cmd"] == "_notify-validate" && PaymentLedger.IsPaid(request.Form["invoice"]);
            context.Response.ContentType = "text/plain";
            context.Response.Write(verified ? "VERIFIED" : "INVALID");
        }
    }
}
