/*
 * Prepares the fields of a Yeepay account top-up request. It reads the merchant id and gateway URL
 * from app settings and builds the order id, amount, currency, product name and notify URL from
 * the posted form and the current request. It then computes the request HMAC over them with
 * com.yeepay.icc.Buy. The protected fields hold the results. Progress and any exception go through
 * Buy.logstr.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using GARMEREL.Busines;
using com.yeepay.icc;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall.Alipay
{
    public partial class Req_yeepay : System.Web.UI.Page
    {        


        //商户编号p1_MerId
        protected string p1_MerId = ConfigHelper.GetAppSettings("merhantId");
        //请求平台URL
        protected string reqURL_onLine = ConfigHelper.GetAppSettings("authorizationURL");
        /// <summary>
        /// Request parameters, filled in Page_Load before the HMAC is computed from them.
        /// </summary>
        protected string p2_Order, p3_Amt, p4_Cur, p5_Pid, p6_Pcat, p7_Pdesc, p8_Url, p9_SAF, pa_MP, pd_FrpId, pr_NeedResponse;
        protected string hmac;
            /// <summary>
        /// 易宝支付充值（暂时取消使用）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
          // The stage markers "1", "2" and "3" are logged around the work, so the last one in the
          // log shows how far a failed request got.
          com.yeepay.icc.Buy.logstr("1",p1_MerId, reqURL_onLine);
                try
                {
                    
                    HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
                    if (string.IsNullOrEmpty(Request.Form["oid"]))
                    {
                       // Without a posted "oid", the order id is a yyMMddhhmmss timestamp (12-hour
                       // "hh") followed by the session user's id; user 58 gives twelve digits then
                       // "58".
                       p2_Order=System.DateTime.Now.ToString("yyMMddhhmmss")+RequestSession.GetSessionUser().UserId.ToString();
                    }
                    else
                    {
                        // A posted order id is sent with an "A" prefix.
                        p2_Order = "A"+Request.Form["oid"].ToString();
                    }
                      p3_Amt=Request.Form["amount"];// 5.3.2 金额====
                       p4_Cur="CNY";// 5.4 交易币种====== 
                       p5_Pid = ConfigHelper.GetAppSettings("CustomerCompanyName")+"账户充值";// 5.5 商品名称
                       p6_Pcat="";//附加信息
                       p7_Pdesc="";//商品描述
                       p8_Url="http://" + HttpContext.Current.Request.Url.Authority + "/Mall/Alipay/notify_yeepay.aspx";// 5.8 商户接收支付成功数据的地址
                        p9_SAF="0";
                        pa_MP="";
                       pd_FrpId="";
                       pr_NeedResponse="1";

                       com.yeepay.icc.Buy.logstr("2",p1_MerId, reqURL_onLine);

                       // The HMAC takes the parameters in this order; p1_MerId is not among the
                       // arguments.
                       hmac = com.yeepay.icc.Buy.CreateBuyHmac(p2_Order,p3_Amt,p4_Cur,p5_Pid,p6_Pcat,p7_Pdesc,p8_Url,p9_SAF,pa_MP,pd_FrpId,pr_NeedResponse);

                       com.yeepay.icc.Buy.logstr("3",p1_MerId, reqURL_onLine);
                }
                catch (Exception ex)
                {
                    // Logs the full exception with an "err" prefix and rethrows it, so the page
                    // still fails.
                    com.yeepay.icc.Buy.logstr("err"+ex.ToString(), p1_MerId, reqURL_onLine);
                    throw ex;
                }
           
        }
    }
}
