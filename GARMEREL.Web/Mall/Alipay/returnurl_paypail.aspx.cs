/*
 * Handles the browser's return from a PayPal payment. It copies the query string into a sorted
 * dictionary, and only when that has entries does it check the ack value and post the same
 * parameters back to PayPal for confirmation. A confirmed Success passes the order id, total_fee,
 * the posted result field and "2" to Pay.SaveTradeOrder and shows the amount. Any other outcome
 * echoes trade_status, and an empty query string gets a no-parameters message.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace GARMEREL.Web.Mall.Alipay
{
    public class returnurl_paypail : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string del = "";
            SortedDictionary<string, string> sPara = GetRequestGet();
            // sPara is used only for its count, so a request with no query keys never reaches the
            // verification step.
            if (sPara.Count > 0)//判断是否有带返回参数
            {
                string order_id = Request.QueryString["order_id"];
                string trade_no = Request.QueryString["responseEnvelope.correlationId"];
                //交易状态
                string result = Request.QueryString["responseEnvelope.ack"];

                // && short-circuits, so PayPal is contacted only when ack is already "Success";
                // the raw query minus its leading '?' is what gets re-posted.
                if (Request.QueryString["responseEnvelope.ack"] == "Success" && PayPalVerified(Request.Url.Query.TrimStart('?')))
                {
                    //贝宝返回的价格为美圆 
                    string total_fee = Request.QueryString["total_fee"];
                    string price = Request.Form["result"];
                    Pay.SaveTradeOrder(order_id, total_fee, price, "2");

                    double fee;
                    // TryParse leaves fee at 0 when total_fee is missing or not numeric, so the
                    // page shows 0 while SaveTradeOrder still received the raw string.
                    double.TryParse(total_fee, out fee);
                    Response.Write("<center>付款成功！付款金额：" + fee + "元<br /><a href=\"/Member/MemberCenter.aspx\">返回用户中心</a><center>");
                }
                else
                {
                    Response.Write("trade_status=" + Request.QueryString["trade_status"]);
                }

            }
            else
            {
                Response.Write("无返回参数");
            }
        }

        /// <summary>
        /// 向 PayPal 校验返回的参数 (同 notify_url_paypal: 原参数加 cmd=_notify-validate), 答 VERIFIED 才记付款
        /// </summary>
        private static bool PayPalVerified(string query)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // Only an exact "VERIFIED" body yields true; any other reply gives false, and a
                // network error thrown by UploadString propagates out of Page_Load.
                return client.UploadString("https://www.paypal.com/cgi-bin/webscr", query + "&cmd=_notify-validate") == "VERIFIED";
            }
        }

        public SortedDictionary<string, string> GetRequestGet()
        {

            int i = 0;
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;

            coll = Request.QueryString;
            String[] requestItem = coll.AllKeys;
            for (i = 0; i < requestItem.Length; i++)
            {
                // The QueryString indexer returns the values of a repeated name joined by commas,
                // so each name appears once in sArray.
                sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
            }

            return sArray;
        }
    }
}
