/*
 * Lets a signed-in user top up their account through Alipay. Page_Load sends visitors without a
 * session user to the site root, fills the amount from the p query value and prepares an order
 * number. BtnAlipay_Click then gathers the gateway parameters into a key-sorted dictionary and
 * writes the request HTML produced by Submit.BuildRequest into the response. Both methods derive
 * the order number by the same rule: "A" plus the oid request value when one is given, otherwise a
 * 12-digit timestamp followed by the session user's id.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Com.Alipay;
using System.Configuration;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Mall.Alipay
{
    public class Gobuy : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected HtmlInputRadioButton alipay;
        protected HtmlInputRadioButton paypal;
        protected HtmlInputRadioButton wyzf;
        protected HtmlInputRadioButton yeepay;
        protected HtmlInputRadioButton ICBCBTB;
        protected TextBox WIDtotal_fee;
        protected Button BtnAlipay;
        protected HtmlInputText oid;
        protected HtmlInputText mail;
        protected HtmlInputText WIDdefaultbank;
        protected HtmlInputText amount;

        /// <summary>
        /// Read when the page object is built; if the PAYPAL_USERNAME app setting is missing,
        /// AppSettings returns null and ToString throws, so the page cannot be constructed.
        /// </summary>
        public string paypalUsername = ConfigurationManager.AppSettings["PAYPAL_USERNAME"].ToString() ;
        public string returnAuthority ="";
        public string oidStr = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {

                // Redirect(string) ends the response, so nothing below runs for a visitor without
                // a session user.
                Response.Redirect("/");
            }

            // Scheme plus host and port of the current request; Uri.Authority leaves the port out
            // when it is the default for the scheme.
            returnAuthority = "http://" + Request.Url.Authority;
            alipay.Checked = true;
            ICBCBTB.Checked = true;
            string oidParam = Server.HtmlEncode(Request["oid"]);
            string uid = Server.HtmlEncode(Request["uid"]);
            string pwd = Server.HtmlEncode(Request["pwd"]);
            // Without an oid the order number is the time in yyMMddhhmmss form (12 digits)
            // followed by the user id; with oid 123 it becomes A123.
            if (string.IsNullOrEmpty(oidParam))
            {
                oidStr = System.DateTime.Now.ToString("yyMMddhhmmss") + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
            }
            else
            {
                oidStr = "A" + oidParam;
            }
            // The button caption comes from the language resources under the key Ques_dete.
            BtnAlipay.Text = RM.Common.DotNetConfig.LanguageHelper.GetKey("Ques_dete",""); 
            // Signs the user in from the uid and pwd request values only when both are present and
            // no session user exists; the session name is built as Name(Account) from the first
            // matching row.
            if (!(string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(pwd)) && RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {
                string UserAccount = uid;
                string UserPwd = pwd;
                //验证用户名和密码
                System.Data.DataTable dt = new GARMEREL.Busines.DAL.RM_UserInfo_Dal().UserLogin2(UserAccount.Trim(), UserPwd.Trim());
                if (dt != null && dt.Rows.Count > 0)
                {
                    //写入Session                                                            
                    RM.Common.DotNetBean.RequestSession.AddSessionUser(new RM.Common.DotNetBean.SessionUser() { UserId = dt.Rows[0]["User_ID"].ToString(), UserAccount = dt.Rows[0]["User_Account"].ToString(), UserName = dt.Rows[0]["User_Name"].ToString() + "(" + dt.Rows[0]["User_Account"].ToString() + ")", RoleType = dt.Rows[0]["User_RoleType"].ToString(), UserPwd = dt.Rows[0]["User_Pwd"].ToString(), Open = "" });
                }

            }

            // On a postback Page_Load runs before the button's click handler, so when p is in the
            // query string it overwrites the amount before BtnAlipay_Click reads WIDtotal_fee.
            if (Request.QueryString["p"] != null)
            {
                WIDtotal_fee.Text = Request.QueryString["p"].ToString();
                amount.Value = Request.QueryString["p"].ToString();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["oid"]))
            {
                oid.Value = Request.QueryString["oid"];
            }


        }

        protected void BtnAlipay_Click(object sender, EventArgs e)
        { 
            string url = "https://mapi.alipay.com/gateway.do?";
           
            
            //支付方式
            string payment_type ="1";
            //服务器通知的页面地址
            string notify_url = "http://" + Request.Url.Authority + "/Mall/Alipay/notify_url.aspx";
            //需http://格式的完整路径，不能加?id=123这类自定义参数

            //页面跳转同步通知页面路径
            string return_url = "http://" + Request.Url.Authority + "/Mall/Alipay/return_url.aspx";            
            string seller_email = ConfigHelper.GetAppSettings("AlipayUser");
            string out_trade_no = "";
            // Repeats the order-number rule from Page_Load, here using the raw oid value rather
            // than the HTML-encoded one.
            if (string.IsNullOrEmpty(Request["oid"]))
            {
                out_trade_no = System.DateTime.Now.ToString("yyMMddhhmmss") + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
            }
            else
            {
               out_trade_no ="A"+Request["oid"].ToString();
            }
            //商户订单号
            //商户网站订单系统中唯一订单号
            //订单名称
            string subject = ConfigHelper.GetAppSettings("CustomerCompanyName") + "账户充值"; ;
            //付款金额
            string total_fee = WIDtotal_fee.Text.Trim();
            //订单描述
            string body = "";
            //商品展示地址
            string show_url = "";
            //防钓鱼时间戳
            string anti_phishing_key = "";
            //客户端的IP地址
            string exter_invoke_ip = "";

            // SortedDictionary keeps the parameters ordered by key; Add throws on a duplicate key,
            // so each parameter name can be added only once.
            SortedDictionary<string, string> sParaTemp = new SortedDictionary<string, string>();
            sParaTemp.Add("partner", Config.Partner);
            sParaTemp.Add("_input_charset", Config.Input_charset.ToLower());
            sParaTemp.Add("service", "create_direct_pay_by_user");
            sParaTemp.Add("payment_type", payment_type);
            sParaTemp.Add("notify_url", notify_url);
            sParaTemp.Add("return_url", return_url);
            sParaTemp.Add("seller_email", seller_email);
            sParaTemp.Add("out_trade_no", out_trade_no);
            sParaTemp.Add("subject", subject);
            sParaTemp.Add("total_fee", total_fee);
            sParaTemp.Add("body", body);
            sParaTemp.Add("show_url", show_url);
            sParaTemp.Add("anti_phishing_key", anti_phishing_key);
            sParaTemp.Add("exter_invoke_ip", exter_invoke_ip);
            //paymethod	String	如果设置为bankPay，表示网银支付方式或借记卡支付方式
            // defaultbank	String	1、若paymethod设置为bankPay，则defaultbank设置为对应银行代码，代表直接跳转网银页面。2、若paymethod设置为bankPay，则defaultbank不设置或为空，代表跳转到支付宝银行列表页面。
            if (wyzf.Checked)
            {
                // Only the bank-pay choice adds these two keys; every other radio choice sends the
                // plain parameter set.
                string paymethod = "bankPay";
                string defaultbank = WIDdefaultbank.Value.Trim();
                sParaTemp.Add("paymethod", paymethod);
                sParaTemp.Add("defaultbank", defaultbank);
            }

            // Builds the request as a GET form with the given button caption; writing it during
            // the click event places it ahead of the page's own rendered markup.
            string sHtmlText = Submit.BuildRequest(url, sParaTemp, "get", "确认");

            Response.Write(sHtmlText);
        }

    }
}
