/*
 * Renders the session user's fee page. GetHTML loads the template named after the page and sets
 * stuid from the session. It then adds the fee summary table as "stuPrice", a prebuilt
 * payment-detail HTML table as "PriceList" and three date values, and renders through
 * TemplateOver. Page_Load writes that HTML and ends the response. The helpers read stuid, so it
 * must be set before they run, and GetStuPriceInfo also fills the public summary fields.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using T1Dal;
namespace GARMEREL.Web.T1
{
    public class MyFinancial : System.Web.UI.Page, IRequiresSessionState
    {
        public string stuid = "";
        public string name = "";
        public string yingshou = "";
        public string shishou = "";
        public string youhui = "";
        public string qinakaun = "";
        public string yu_e = "";
        public string cishu = "";
        public string str = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page's own URL segment, with "aspx" replaced by "htm", picks the template.
            Response.Write(GetHTML(Request.Url.ToString(), Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")));
            Response.End();
        }

        /// <summary>
        /// 生成页面html
        /// </summary>
        /// <param name="url">页面地址</param>
        /// <param name="moban">模板文件名</param>
        /// <returns></returns>
        public string GetHTML(string url, string moban)
        {
            Templates html = new Templates();//模板处理类
            string model = ConfigHelper.GetAppSettings("Template");
            StringBuilder temp = new StringBuilder();
            temp.Append(html.HtmlCommon(Server.MapPath("/Template/" + model + "/" + moban)));
            if (RequestSession.GetSessionUser() != null)
            {
                stuid = RequestSession.GetSessionUser().UserId.ToString();
            }
            else
            {
                // Response.Redirect(string) ends the response, so the lookups below do not run for
                // anonymous visitors.
                Response.Redirect("/Mall/Slogin.aspx");
            }
            html.Add("stuPrice", GetStuPriceInfo());
            html.Add("PriceList", GetStuPriceList());
            studentinfo(html);
            string html2 = html.TemplateOver(temp.ToString());
            return html2;
        }

        /// <summary>
        /// 获取学员费用汇总
        /// </summary>
        /// <returns></returns>
        public DataTable GetStuPriceInfo()
        {
            DataTable dt = studentInfo.GetStuPriceInfo(stuid);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Summary fields come from the first row only; with no rows they keep their empty
                // defaults.
                name = dt.Rows[0]["stu_name"].ToString();
                yingshou = dt.Rows[0]["stu_ys_money"].ToString();
                shishou = dt.Rows[0]["stu_ss_money"].ToString();
                youhui = dt.Rows[0]["stu_yh_money"].ToString();
                qinakaun = dt.Rows[0]["stu_qk_money"].ToString();
                yu_e = dt.Rows[0]["stu_xf_money"].ToString();
                cishu = dt.Rows[0]["isSettlement"].ToString();
            }
            return dt;
        }

        /// <summary>
        /// 获取学员交费明细表格
        /// </summary>
        /// <returns></returns>
        public string GetStuPriceList()
        {
            DataTable dt = studentInfo.GetStuPriceList(stuid);
            // str is a field appended with +=, so a second call on the same page instance would
            // repeat the table.
            str += "<table id='table1' cellspacing='0' cellpadding='0'><thead><tr><td>交费项目</td><td>交费说明</td><td>应交金额</td><td>优惠金额</td><td>已交金额</td><td>欠交金额</td><td style='border-right:1px solid #8aabe6'>状态</td></tr></thead><tbody>";
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Each payment shows fixed 0.00 discount and owed amounts and repeats p_money
                    // as the paid amount. A full-width detail row follows, numbered from 1, with
                    // the date, the payment type name and a fixed confirmed status.
                    str += "<tr><td>" + dr["p_sf_type"] + "</td><td>" + dr["p_note"] + "</td><td>" + dr["p_money"] + "</td><td>0.00</td><td style='color: green'>" + dr["p_money"] + "</td><td style='color: red'>0.00</td><td style='border-right: 1px solid #8aabe6;color: green;'>" + dr["p_ts_type"] + "</td></tr>"
                        + "<tr><td colspan='7' style='height: 50px; padding-left: 40px; border-bottom: 1px solid #8aabe6;border-right: 1px solid #8aabe6; text-align: left; background-color: #ffffff;font-size: 12px'><span><strong>明细" + (i + 1) + "</strong>：实交：" + dr["p_money"].ToString()
                        + " <span style='margin: 0 40px 0 30px'>时间:" + dr["p_date"] + "</span> <span style='margin: 0 40px 0 30px'>支付方式：" + dr["typename"] + "</span>状态：<span style='color: #ccc'>已经确认</span><hr class='hr0'></span></td></tr>";
                }
            }
            str += "</tbody></table>";
            return str;
        }

        /// <summary>
        /// 获取学员交费日期信息
        /// </summary>
        /// <param name="html">模板处理类</param>
        public void studentinfo(Templates html)
        {
            DataTable dt = studentInfo.GetStuInfo(stuid);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The three template values come from the first info row; nothing is added when
                // there are no rows.
                html.Add("fristjf", dt.Rows[0]["per_AddressAreaid"].ToString());
                html.Add("nextjf", dt.Rows[0]["Train_learndHoursTemp"].ToString());
                html.Add("nextjfriqi", dt.Rows[0]["self_d2"].ToString());
            }
        }
    }
}
