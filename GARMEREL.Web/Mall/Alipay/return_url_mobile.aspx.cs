/*
 * Handles the browser's return from payment on mobile: query-string parameters are collected in
 * key order and checked by Notify.VerifyReturn with sign. A verified result of TRADE_FINISHED or
 * TRADE_SUCCESS records the order through Pay.SaveTradeOrder with pay type "1" and shows the paid
 * amount with a link to the member centre; any other result is echoed back. Failed verification or
 * an empty query string gets a short message.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Alipay;
using CalroTra.Models;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using RM.Common.DotSend;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;

namespace GARMEREL.Web.Mall.Alipay
{
    /// <summary>
    /// 这里处理当交易成功之后的跳转页面，同步跳转
    /// </summary>
    public class return_url_mobile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SortedDictionary<string, string> sPara = GetRequestGet();

            if (sPara.Count > 0)//判断是否有带返回参数
            {
                Notify aliNotify = new Notify();
                bool verifyResult = aliNotify.VerifyReturn(sPara, Request.QueryString["sign"]);
                
                if (verifyResult)//验证成功
                {
                    //商户订单号
                    string out_trade_no = Request.QueryString["out_trade_no"];
                    //支付宝交易号
                    string trade_no =Request.QueryString["trade_no"];
                    //交易状态
                    string result = Request.QueryString["result"];

                    // This page checks result rather than trade_status, and can record a trade the
                    // asynchronous notification also records, so SaveTradeOrder may run twice for
                    // one payment.
                    if (Request.QueryString["result"] == "TRADE_FINISHED" || Request.QueryString["result"] == "TRADE_SUCCESS")
                    {
                        string total_fee = Request.QueryString["total_fee"];
                        string price = Request.QueryString["price"];
                        Pay.SaveTradeOrder(out_trade_no, total_fee, price, "1");
                        Response.Write("<center>付款成功！付款金额：" + Convert.ToDouble(Request.QueryString["total_fee"]) + "元<br /><a href=\"/Member/MemberCenter.aspx\">返回用户中心</a><center>");
                    }
                    else
                    {
                        Response.Write("result=" + Request.QueryString["result"]);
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
        public SortedDictionary<string, string> GetRequestGet()
        {
            int i = 0;
            // Sorted by key like the POST version, but built from the query string.
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
            NameValueCollection coll;

            coll = Request.QueryString;
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
            }

            return sArray;
        }
    }
}
