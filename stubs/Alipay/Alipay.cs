// 替身 (stand-in): 代替支付宝即时到账 SDK (Com.Alipay: Config, Submit, Notify)。不是支付宝的代码。
// Submit 生成真实的请求表单 (参数 + MD5 签名); Notify 的验证在签名正确且该交易已被测试自己
// 用 PaymentLedger.MarkPaid(商户订单号) 标为已付时才通过; 否则一律答 "未付款" (验证失败)。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Com.Alipay
{
    /// <summary>
    /// 支付宝接口配置 (appSettings: AlipayPartner, AlipayKey, AlipayGatewayUrl; 都可不设)
    /// </summary>
    public class Config
    {
        static string Setting(string key, string def)
        {
            string v = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(v) ? def : v;
        }

        /// <summary>合作身份者ID</summary>
        public static string Partner { get { return Setting("AlipayPartner", ""); } }

        /// <summary>MD5 签名密钥</summary>
        public static string Key { get { return Setting("AlipayKey", ""); } }

        /// <summary>字符编码</summary>
        public static string Input_charset { get { return "utf-8"; } }

        /// <summary>签名方式</summary>
        public static string Sign_type { get { return "MD5"; } }

        /// <summary>网关: 设置了 AlipayGatewayUrl 时用它; 否则为请求里的 return_url (本站)</summary>
        public static string GatewayUrl { get { return Setting("AlipayGatewayUrl", ""); } }
    }

    /// <summary>
    /// 支付宝请求提交类: 生成带签名的表单
    /// </summary>
    public class Submit
    {
        /// <summary>
        /// 除去空值和签名参数后, 按参数名排序拼成 "k=v&amp;k=v" 的待签名串
        /// </summary>
        public static string CreateLinkString(IDictionary<string, string> para)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var kv in new SortedDictionary<string, string>(new Dictionary<string, string>(para), StringComparer.Ordinal))
            {
                if (string.IsNullOrEmpty(kv.Value) || kv.Key.ToLower() == "sign" || kv.Key.ToLower() == "sign_type")
                    continue;
                if (sb.Length > 0) sb.Append("&");
                sb.Append(kv.Key).Append("=").Append(kv.Value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// MD5 签名 (待签名串 + 密钥, 小写十六进制)
        /// </summary>
        public static string BuildMysign(IDictionary<string, string> para)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] b = md5.ComputeHash(Encoding.UTF8.GetBytes(CreateLinkString(para) + Config.Key));
                StringBuilder sb = new StringBuilder();
                foreach (byte x in b) sb.Append(x.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// 生成要请求给支付宝的参数 (过滤空值, 加 sign 与 sign_type)
        /// </summary>
        public static SortedDictionary<string, string> BuildRequestPara(SortedDictionary<string, string> sParaTemp)
        {
            SortedDictionary<string, string> para = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (var kv in sParaTemp)
            {
                if (!string.IsNullOrEmpty(kv.Value) && kv.Key.ToLower() != "sign" && kv.Key.ToLower() != "sign_type")
                    para.Add(kv.Key, kv.Value);
            }
            para.Add("sign", BuildMysign(para));
            para.Add("sign_type", Config.Sign_type);
            return para;
        }

        /// <summary>
        /// 建立请求, 以表单 HTML 形式构造 (默认自动提交)
        /// </summary>
        /// <param name="gateway">调用方给的网关地址 (替身只在没有 AlipayGatewayUrl 和 return_url 时用它)</param>
        /// <param name="sParaTemp">请求参数</param>
        /// <param name="strMethod">提交方式 get/post</param>
        /// <param name="strButtonValue">确认按钮显示文字</param>
        public static string BuildRequest(string gateway, SortedDictionary<string, string> sParaTemp, string strMethod, string strButtonValue)
        {
            SortedDictionary<string, string> para = BuildRequestPara(sParaTemp);
            // 替身没有支付宝网关: 默认把买家直接送回本站的 return_url (那里未付款的交易验证失败)
            string url = Config.GatewayUrl;
            if (string.IsNullOrEmpty(url) && sParaTemp.ContainsKey("return_url")) url = sParaTemp["return_url"];
            if (string.IsNullOrEmpty(url)) url = gateway;
            if (!url.EndsWith("?") && !url.EndsWith("&")) url += url.Contains("?") ? "&" : "?";
            StringBuilder sb = new StringBuilder();
            sb.Append("<form id='alipaysubmit' name='alipaysubmit' action='" + Attr(url) + "_input_charset=" + Config.Input_charset + "' method='" + Attr(strMethod.ToLower()) + "'>");
            foreach (var kv in para)
                sb.Append("<input type='hidden' name='" + Attr(kv.Key) + "' value='" + Attr(kv.Value) + "'/>");
            sb.Append("<input type='submit' value='" + Attr(strButtonValue) + "' style='display:none;'></form>");
            sb.Append("<script>document.forms['alipaysubmit'].submit();</script>");
            return sb.ToString();
        }

        static string Attr(string s)
        {
            return System.Web.HttpUtility.HtmlAttributeEncode(s ?? "");
        }
    }

    /// <summary>
    /// 支付宝通知验证: 签名正确, 且该商户订单号已在 PaymentLedger 中标为已付, 才算验证成功
    /// </summary>
    public class Notify
    {
        /// <summary>
        /// 服务器异步通知 / 页面跳转同步通知 (参数里有 out_trade_no)
        /// </summary>
        public bool Verify(SortedDictionary<string, string> inputPara, string notify_id, string sign)
        {
            // notify_id is ignored here; Alipay's SDK sends it back to the Alipay gateway to
            // confirm the notice, but this stub takes the paid state from PaymentLedger, keyed by
            // out_trade_no.
            string tradeNo;
            inputPara.TryGetValue("out_trade_no", out tradeNo);
            return Check(inputPara, sign, tradeNo);
        }

        /// <summary>
        /// 手机网站同步返回 (参数里有 out_trade_no)
        /// </summary>
        public bool VerifyReturn(SortedDictionary<string, string> inputPara, string sign)
        {
            return Verify(inputPara, null, sign);
        }

        /// <summary>
        /// 手机网站异步通知 (订单号在 notify_data 的 XML 里)
        /// </summary>
        public bool VerifyNotify(SortedDictionary<string, string> inputPara, string sign)
        {
            string data, tradeNo = null;
            if (inputPara.TryGetValue("notify_data", out data) && !string.IsNullOrEmpty(data))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(data);
                    XmlNode n = doc.SelectSingleNode("/notify/out_trade_no");
                    if (n != null) tradeNo = n.InnerText;
                }
                catch (XmlException)
                {
                    return false;
                }
            }
            return Check(inputPara, sign, tradeNo);
        }

        static bool Check(SortedDictionary<string, string> para, string sign, string tradeNo)
        {
            if (string.IsNullOrEmpty(sign) || string.IsNullOrEmpty(tradeNo))
                return false;
            if (!string.Equals(Submit.BuildMysign(para), sign, StringComparison.OrdinalIgnoreCase))
                return false;
            return PaymentLedger.IsPaid(tradeNo);
        }
    }

    /// <summary>
    /// 替身的付款记录: 只有测试自己调用 MarkPaid 的订单才算已付。
    /// 记录在文件里 (appSettings PaymentLedgerFile, 默认临时目录下 garmerel_payment_ledger.txt),
    /// 测试进程和站点进程因此看到同一份记录。
    /// </summary>
    public static class PaymentLedger
    {
        static readonly object sync = new object();

        static string FilePath
        {
            get
            {
                string p = ConfigurationManager.AppSettings["PaymentLedgerFile"];
                return string.IsNullOrEmpty(p) ? Path.Combine(Path.GetTempPath(), "garmerel_payment_ledger.txt") : p;
            }
        }

        /// <summary>把商户订单号标为已付 (仅供测试)</summary>
        public static void MarkPaid(string tradeNo)
        {
            if (string.IsNullOrEmpty(tradeNo)) return;
            lock (sync)
            {
                if (!IsPaid(tradeNo))
                    File.AppendAllText(FilePath, tradeNo.Replace("\n", "") + "\n", Encoding.UTF8);
            }
        }

        /// <summary>该订单是否已标为已付</summary>
        public static bool IsPaid(string tradeNo)
        {
            if (string.IsNullOrEmpty(tradeNo)) return false;
            lock (sync)
            {
                if (!File.Exists(FilePath)) return false;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    if (line == tradeNo) return true;
                return false;
            }
        }
    }
}
