/*
 * Handles the browser return from Alipay after payment. Page_Load copies the whole query string
 * into a key-sorted dictionary with GetRequestGet, then passes it with notify_id and sign to
 * Com.Alipay.Notify for verification. A verified TRADE_FINISHED or TRADE_SUCCESS return records
 * the order through Pay.SaveTradeOrder and shows the paid amount. Other outcomes only write a
 * status or error text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using RM.Common.DotNetBean;
using System.Web.SessionState;
using System.Collections.Specialized;

namespace GARMEREL.Web.Mall.Alipay
{
    /// <summary>
    /// 商城支付宝支付回调页面
    /// </summary>
    public partial class return_url : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
           //get方式请求的页面获取请求内容
           SortedDictionary<string,string> sWxPayDictGet =  GetRequestGet();
           // An empty query string means the page was opened without return parameters, so no
           // verification is tried.
           if (sWxPayDictGet.Count > 0)
           {

               //传递给验证类进行验证
               Com.Alipay.Notify aliNotify = new Com.Alipay.Notify();
               bool verifyResult = aliNotify.Verify(sWxPayDictGet, Request.QueryString["notify_id"], Request.QueryString["sign"]);
               if (verifyResult)//验证成功，进行自己系统的业务流程
               {
                   //商户订单号
                   string out_trade_no = Request.QueryString["out_trade_no"];

                   //支付宝交易号
                   string trade_no = Request.QueryString["trade_no"];

                   //交易状态
                   string trade_status = Request.QueryString["trade_status"];
                  
                   // Only these two statuses count as paid; any other verified status is echoed
                   // back and no order is saved.
                   if (Request.QueryString["trade_status"] == "TRADE_FINISHED" || Request.QueryString["trade_status"] == "TRADE_SUCCESS")
                   {
                       string total_fee = Request.QueryString["total_fee"];
                       string price = Request.QueryString["price"];
                       // The last argument is always "1" on this path; total_fee and price are
                       // passed as the raw query strings.
                       Pay.SaveTradeOrder(out_trade_no, total_fee, price, "1");
                       Response.Write("<center>付款成功！付款金额：" + Convert.ToDouble(Request.QueryString["total_fee"]) + "元<br /><a href=\"/Member/MemberCenter.aspx\">返回用户中心</a><center>");
                   }
                   else
                   {
                       Response.Write("trade_status=" + Request.QueryString["trade_status"]);
                   }
               }
               else
               {
                   Response.Write("验证失败");
               }

           }
           else
           {
               Response.Write("无返回参数");
           }
        }

        /// <summary>
        /// get方式请求的页面获取请求内容
        /// </summary>
        /// <returns></returns>
        public SortedDictionary<string, string> GetRequestGet()
        {
            // Copies every query string key and value into a SortedDictionary, so the entries come
            // back ordered by key.
            int i = 0;
            SortedDictionary<string, string> sWxPayDict = new SortedDictionary<string, string>();
            NameValueCollection coll = Request.QueryString;
            String[] requestItem = coll.AllKeys;
            for (i = 0; i < requestItem.Length; i++)
            {
                sWxPayDict.Add(requestItem[i], Request.QueryString[requestItem[i]]);
            }
            return sWxPayDict;
        }

    }
}
