/*
 * Handles PayPal's payment notification by posting the received form body back to PayPal's webscr
 * endpoint with cmd=_notify-validate appended. Only when PayPal answers VERIFIED does it log the
 * body, parse its pairs into a Hashtable and call Pay.SaveTradeOrder, and only for Completed
 * payments whose receiver_email matches the PAYPAL_USERNAME setting. A confirmation message
 * showing mc_fee is written to the response at the end.
 */
using System;
using System.Text;
using System.Data;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetBean;
using System.Web.SessionState;
using System.IO;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Mall.Alipay
{
    /// <summary>
    /// 商城paypal支付回调页面
    /// </summary>
    public partial class notify_url_paypal : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create("https://www.paypal.com/cgi-bin/webscr");
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            byte[] param = HttpContext.Current.Request.BinaryRead(HttpContext.Current.Request.ContentLength);
            string strRequest = Encoding.ASCII.GetString(param);
            // The body is read as ASCII and echoed back unchanged plus the validate command, so
            // PayPal can confirm it sent exactly this content and reply VERIFIED or INVALID.
            string strRequestRe = strRequest + "&cmd=_notify-validate";

            //将POST请求的流写入数据集合
            req.ContentLength = strRequestRe.Length;
            StreamWriter sw = new StreamWriter(req.GetRequestStream(), Encoding.ASCII);
            sw.Write(strRequestRe);
            sw.Close();

            //接受状态
            StreamReader sr = new StreamReader(req.GetResponse().GetResponseStream());
            string strResponse = sr.ReadToEnd();
            sr.Close();
            //初始化
            System.Collections.Hashtable htInput = new System.Collections.Hashtable();
            // Exact string match: any other reply, including INVALID, skips logging and saving.
            if (strResponse == "VERIFIED")
            {
                //本地记录日志
                LogHelper log = new LogHelper(DateTime.Now.ToString().Replace(":", ""));
                log.WriteLog(strRequestRe);
                // Splits the echoed string, so the appended cmd pair also lands in the table;
                // values stay URL-encoded, which is why receiver_email is decoded before the
                // comparison.
                foreach (string kv in strRequestRe.Split('&'))
                {
                    string [] splitSTR=kv.Split('=');
                    htInput.Add(splitSTR[0], splitSTR[1]);
                }
                //订单号
                string trade_no = htInput["invoice"].ToString();
                //本来输入的金额
                string mc_fee = htInput["mc_fee"].ToString();
                //f付返回的金额
                string payment_fee = htInput["payment_fee"].ToString();
                //保存: 只记已完成、付给本站账号 (PAYPAL_USERNAME) 的付款
                if (Convert.ToString(htInput["payment_status"]) == "Completed" && HttpUtility.UrlDecode(Convert.ToString(htInput["receiver_email"])) == System.Configuration.ConfigurationManager.AppSettings["PAYPAL_USERNAME"])
                    Pay.SaveTradeOrder(trade_no, mc_fee, payment_fee, "2");
                // A second log holds the body without the cmd suffix, named with a yyyyMMddHHmmss
                // timestamp; the first log's name comes from DateTime.ToString() with the colons
                // removed.
                LogHelper log_My = new LogHelper(DateTime.Now.ToString("yyyyMMddHHmmss"));

                //本地记录日志
                log_My.WriteLog(strRequest);

            }

            Response.Write("<center>付款成功！付款金额：" + htInput["mc_fee"].ToString() + "元<br /><a href=\"/Member/MemberCenter.aspx\">返回用户中心</a><center>");
        }
    }
}
