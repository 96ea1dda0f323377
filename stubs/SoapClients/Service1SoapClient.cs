// 替身 (plain stand-in): 代替外部 T3 短信服务 (Service1) 的生成客户端 GARMEREL.Web.T3ShortMessageSever.Service1SoapClient。
// 短信放进 T3 的短信队列 (T3Store 表 "SMS"); 号码不是数字或内容为空时失败。
using GARMEREL.Web.T3Sever;

namespace GARMEREL.Web.T3ShortMessageSever
{
    public class Service1SoapClient
    {
        public bool insertSMS(string tel, string text)
        {
            if (string.IsNullOrEmpty(tel) || string.IsNullOrEmpty(text)) return false;
            string digits = tel.Trim().TrimStart('+');
            foreach (char c in digits) if (c < '0' || c > '9') return false;
            if (digits.Length < 5) return false;
            T3Store.Save("SMS", null, "tel", tel.Trim(), "text", text);
            return true;
        }
    }
}
