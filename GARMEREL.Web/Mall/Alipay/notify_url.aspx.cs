/*
 * Handles the payment service's asynchronous POST notification: all form fields are collected in
 * key order and checked by Notify.Verify with notify_id and sign, and for a verified
 * TRADE_FINISHED or TRADE_SUCCESS the order is recorded through Pay.SaveTradeOrder with pay type
 * "1". The reply text is success after recording, fail when verification fails and a no-parameters
 * message on an empty post.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Alipay;

namespace GARMEREL.Web.Mall.Alipay
{
    public class notify_url : System.Web.UI.Page, IRequiresSessionState
    {
        //这里是处理交易过程中服务器异步通知的页面

        //在非做页面跳转的时候Session无效，所以要加上IRequiresSessionState
        //IReadOnlySessionState只读取Session的值
        //IRequiresSessionState读取和写入Session的值
        protected void Page_Load(object sender, EventArgs e)
        {


            SortedDictionary<string, string> sPara = GetRequestPost();
            if (sPara.Count > 0)//判断是否有带返回参数
            {
                Notify aliNotify = new Notify();
                bool verifyResult = aliNotify.Verify(sPara, Request.Form["notify_id"], Request.Form["sign"]);

                if (verifyResult)//验证成功
                {

                    //商户订单号
                    string out_trade_no = Request.Form["out_trade_no"];

                    //支付宝交易号
                    string trade_no = Request.Form["trade_no"];

                    //交易状态
                    string trade_status = Request.Form["trade_status"];

                    // Both final statuses take the same path; any other verified status writes
                    // nothing, leaving an empty reply. A repeated notification reaches
                    // SaveTradeOrder again, which then depends on its own existing-record checks.
                    if (Request.Form["trade_status"] == "TRADE_FINISHED")
                    {
                        //该种交易状态只在两种情况下出现
                        //1、开通了普通即时到账，买家付款成功后。
                        //2、开通了高级即时到账，从该笔交易成功时间算起，过了签约时的可退款时限（如：三个月以内可退款、一年以内可退款等）后。

                        string total_fee = Request.Form["total_fee"];
                        string price = Request.Form["price"];

                        Pay.SaveTradeOrder(out_trade_no, total_fee, price, "1");
                        Response.Write("success");
                    }
                    else if (Request.Form["trade_status"] == "TRADE_SUCCESS")
                    {
                        //该种交易状态只在一种情况下出现――开通了高级即时到账，买家付款成功后。

                        string total_fee = Request.Form["total_fee"];
                        string price = Request.Form["price"];
                        Pay.SaveTradeOrder(out_trade_no, total_fee, price, "1");
                        Response.Write("success");
                    }
                    else
                    {
                    }

                }
                else//验证失败
                {
                    Response.Write("fail");
                }
            }
            else
            {
                Response.Write("无通知参数");
            }
        }

        public SortedDictionary<string, string> GetRequestPost()
        {
            int i = 0;
            // SortedDictionary keeps the fields ordered by key, which is the form Verify receives;
            // names come from AllKeys, so each appears once.
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();

            NameValueCollection coll;
            coll = Request.Form;

            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                sArray.Add(requestItem[i], Request.Form[requestItem[i]]);
            }
            return sArray;
        }
    }
}
