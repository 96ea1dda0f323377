/*
 * Defines an interface for sending a notice and an SMS implementation that posts recipient,
 * content, schedule time and extension number as a UTF-8 form to a gateway address read from
 * appSettings. Results and errors come back as plain strings rather than exceptions: the gateway
 * reply, or a fixed message for a missing gateway, an empty recipient or a WebException.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;

namespace RM.Common.DotSend
{
    /// <summary>
    /// 发送通知 (短信等)
    /// </summary>
    public interface ISendInform
    {
        /// <summary>
        /// 发送
        /// </summary>
        /// <param name="to">接收方 (手机号, 多个用逗号分隔)</param>
        /// <param name="content">内容</param>
        /// <param name="sendTime">定时发送时间 (yyyy-MM-dd HH:mm:ss), 空为立即发送</param>
        /// <param name="extno">扩展号, 可空</param>
        /// <returns>网关的回复</returns>
        string SendInform(string to, string content, string sendTime, string extno);
    }

    /// <summary>
    /// 短信: 向短信网关 (appSettings "SmsGatewayUrl") POST 表单 mobile、content、sendtime、extno,
    /// 返回网关回复的文字; 没配置网关时返回 "短信网关未配置"
    /// </summary>
    public class SendMSM : ISendInform
    {
        public string SendInform(string to, string content, string sendTime, string extno)
        {
            string url = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("SmsGatewayUrl");
            // The gateway check comes first, so an unconfigured gateway is reported even when the
            // recipient is also empty.
            if (string.IsNullOrEmpty(url)) return "短信网关未配置";
            if (string.IsNullOrEmpty(to)) return "接收号码为空";
            // 以 / 开头的地址是本站上的网关, 按当前请求的主机补全
            if (url.StartsWith("/") && System.Web.HttpContext.Current != null)
                url = new Uri(System.Web.HttpContext.Current.Request.Url, url).ToString();
            NameValueCollection form = new NameValueCollection();
            // Null fields become "", so the gateway always receives all four fields.
            form["mobile"] = to;
            form["content"] = content ?? "";
            form["sendtime"] = sendTime ?? "";
            form["extno"] = extno ?? "";
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    // UploadValues sends the fields url-encoded; the reply is decoded as UTF-8
                    // whatever charset the gateway states.
                    byte[] reply = client.UploadValues(url, "POST", form);
                    return Encoding.UTF8.GetString(reply);
                }
            }
            catch (WebException ex)
            {
                // Only WebException is turned into a message; other exception types reach the
                // caller.
                return "短信发送失败: " + ex.Message;
            }
        }
    }
}
