// 替身 (stand-in): 代替易宝支付 SDK (com.yeepay.icc.Buy, com.yeepay.utils.Digest)。不是易宝的代码。
// 生成真实的支付请求签名 (HMAC-MD5); 不连易宝服务器, 也从不报告任何付款为已付。
// appSettings: merhantId (商户编号), keyValue (商户密钥), YeepayLogFile (日志, 默认临时目录)
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace com.yeepay.utils
{
    /// <summary>
    /// 签名工具
    /// </summary>
    public class Digest
    {
        /// <summary>
        /// HMAC-MD5 签名, 小写十六进制 (易宝用 GBK 编码报文)
        /// </summary>
        public static string HmacSign(string aValue, string aKey)
        {
            Encoding enc;
            try { enc = Encoding.GetEncoding("gb2312"); }
            catch (ArgumentException) { enc = Encoding.UTF8; }
            catch (NotSupportedException) { enc = Encoding.UTF8; }
            using (HMACMD5 h = new HMACMD5(enc.GetBytes(aKey ?? "")))
            {
                byte[] b = h.ComputeHash(enc.GetBytes(aValue ?? ""));
                StringBuilder sb = new StringBuilder();
                foreach (byte x in b) sb.Append(x.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}

namespace com.yeepay.icc
{
    /// <summary>
    /// 易宝在线支付请求
    /// </summary>
    public class Buy
    {
        static string Setting(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        /// <summary>
        /// 生成支付请求的 hmac: "Buy" + 商户编号 + 各请求参数, 用商户密钥签名
        /// </summary>
        public static string CreateBuyHmac(string p2_Order, string p3_Amt, string p4_Cur, string p5_Pid, string p6_Pcat,
            string p7_Pdesc, string p8_Url, string p9_SAF, string pa_MP, string pd_FrpId, string pr_NeedResponse)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Buy").Append(Setting("merhantId")).Append(p2_Order).Append(p3_Amt).Append(p4_Cur)
              .Append(p5_Pid).Append(p6_Pcat).Append(p7_Pdesc).Append(p8_Url).Append(p9_SAF)
              .Append(pa_MP).Append(pd_FrpId).Append(pr_NeedResponse);
            return com.yeepay.utils.Digest.HmacSign(sb.ToString(), Setting("keyValue"));
        }

        /// <summary>
        /// 写一行日志 (内容, 商户编号, 请求地址)
        /// </summary>
        public static void logstr(string str, string merId, string url)
        {
            try
            {
                string file = Setting("YeepayLogFile");
                if (file == "") file = Path.Combine(Path.GetTempPath(), "yeepay_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + merId + "\t" + url + "\t" + str + Environment.NewLine, Encoding.UTF8);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
