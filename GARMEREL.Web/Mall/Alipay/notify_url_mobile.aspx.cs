/*
 * Receives a payment notification posted to this page. Every form field is copied into a sorted
 * dictionary, Com.Alipay.Notify.VerifyNotify checks it against the posted sign, and only then is
 * the notify_data XML read. A TRADE_FINISHED or TRADE_SUCCESS status records the order through
 * Pay.SaveTradeOrder and answers success. Any other status is echoed back, a failed check answers
 * fail, and an empty post answers with a no-parameters message.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace GARMEREL.Web.Mall.Alipay
{
    public class notify_url_mobile : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SortedDictionary<string, string> sArrary = GetRequestPost();
            if (sArrary.Count > 0)
            {
                Com.Alipay.Notify aliNotify = new Com.Alipay.Notify();
                bool verifyResult = aliNotify.VerifyNotify(sArrary, Request.Form["sign"]);

                if (verifyResult)
                {
                    try
                    {
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        // A null XmlResolver stops LoadXml from resolving external entities or
                        // DTDs named in the notify data.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(sArrary["notify_data"]);
                        string out_trade_no = xmlDoc.SelectSingleNode("/notify/out_trade_no").InnerText;
                        string trade_no = xmlDoc.SelectSingleNode("/notify/trade_no").InnerText;
                        string trade_status = xmlDoc.SelectSingleNode("/notify/trade_status").InnerText;
                        string total_fee, price; 
                        // Both completed statuses take the same path and pass 1 as the last
                        // SaveTradeOrder argument. The success reply is written only after saving
                        // returns.
                        if (trade_status == "TRADE_FINISHED")
                        {
                            total_fee = xmlDoc.SelectSingleNode("/notify/total_fee").InnerText;
                            price = xmlDoc.SelectSingleNode("/notify/price").InnerText;
                            Pay.SaveTradeOrder(out_trade_no, total_fee, price, "1");
                            Response.Write("success");
                        }
                        else if (trade_status == "TRADE_SUCCESS")
                        {
                            total_fee = xmlDoc.SelectSingleNode("/notify/total_fee").InnerText;
                            price = xmlDoc.SelectSingleNode("/notify/price").InnerText;
                            Pay.SaveTradeOrder(out_trade_no, total_fee, price, "1");
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write(trade_status);
                        }


                    }
                    catch (Exception ex)
                    {
                        // Any exception, such as a missing node making SelectSingleNode return
                        // null, is written back as text instead of success.
                        Response.Write(ex.ToString());
                    }
                }
                else
                {
                    Response.Write("fail");
                }
            }
            else
            {
                Response.Write("无通知参数");
            }
        }

        /// <summary>
        /// 获取支付宝POST过来通知消息，并以“参数名=参数值”的形式组成数组
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, string> GetRequestPost()
        {
            int i = 0;
            // The dictionary orders keys with the default string comparer, so the verifier
            // receives the parameters sorted. AllKeys lists each form name once, so Add meets no
            // duplicate key.
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;

            // Get names of all forms into a string array.
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
            }

            return sArray;
        }
    }
}
