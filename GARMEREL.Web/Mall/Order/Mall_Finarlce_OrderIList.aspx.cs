/*
 * Serves the signed-in user's order list. It loads an HTML template named after the requested
 * page, fills it and writes the parsed result straight to the response. The template text is read
 * into a StringBuilder and user values are registered on the Templates object. When the template
 * contains an <$OrderList(n) $> tag, that tag is replaced by order rows, n per page, followed by
 * paging links. Anonymous visitors get the template with only DistributedUrl filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Mall.Order
{
    using RM.Common.DotNetBean;
    using RM.Common.DotNetConfig;
    using RM.Common.DotNetUI;
    using System.Text;
    using System.Data;
    using CalroTra.Models;
    using CalroTra.Dal;

    /// <summary>
    /// 所有订单
    /// </summary>
    public class Mall_Finarlce_OrderIList : System.Web.UI.Page, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            CalroTra.Dal.Templates template = new CalroTra.Dal.Templates();
            string residiipath = ConfigHelper.GetAppSettings("Template");
            StringBuilder Htractitemlist = new StringBuilder();
            // The file name is the last URL segment with aspx swapped for htm, so a request for
            // Mall_Finarlce_OrderIList.aspx reads /Template/{Template
            // setting}/Mall_Finarlce_OrderIList.htm.
            Htractitemlist.Append(template.HtmlCommon(Server.MapPath("/Template/" + residiipath + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));




            if (RequestSession.GetSessionUser() != null)
            {
                template.Add("userid", RequestSession.GetSessionUser().UserId);

                
            }

            ADOFinance_Order actionm=new ADOFinance_Order ();

            int pageindex;
            int pagesize;
            string userid_page;
            int recordCount;
            // Position of the order list tag in the raw template; a result of 0 or -1 skips
            // building the table.
            int index = Htractitemlist.ToString().IndexOf("<$OrderList");

            if (RequestSession.GetSessionUser() != null)
            {
                userid_page = RequestSession.GetSessionUser().UserId.ToString();
                // The page number comes from the page request value and defaults to 1.
                pageindex = (Request["page"] == null) ? 1 : Convert.ToInt32(Request["page"]);
                pagesize = 15;
                recordCount = 0;
                // Orders for this user whose Order_Complete is not 3, 15 per page, passed to the
                // template as order; the second query below overwrites recordCount.
                IList<Finance_Order> sigfies = actionm.GetAll("  and Order_UserID='" + userid_page.Replace("'", "''") + "' and Order_Complete !='3'", pageindex, pagesize, ref recordCount);

                template.Add("order", sigfies);

                if (index > 0)
                {
                    string strHTML = "";
                    // Reads the per-page count between the 12-character prefix <$OrderList( and
                    // the first ) $>, so <$OrderList(10) $> yields 10.
                    pagesize = int.Parse(Htractitemlist.ToString().Substring(index + 12, Htractitemlist.ToString().IndexOf(") $>") - index - 12));//获取每页数目
                    CalroTra.Dal.ADOFinance_OrderInfo adoorderinfo = new ADOFinance_OrderInfo();
                    DataTable dt = adoorderinfo.GetOrderDB(userid_page, pageindex, pagesize, ref recordCount);
                    
                    if (dt != null)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            strHTML += " <tr >";
                            strHTML += "  <td style=\"text-align:left\"><strong>" + dt.Rows[j]["Product_Name"] + "</strong></td>";
                            strHTML += "  <td >" + dt.Rows[j]["Product_ZPrice"] + "</td>";
                            int orderstatus = Convert.ToInt32(dt.Rows[j]["Order_Complete"] + "");

                            // Status 0 gets a link to the Alipay Gobuy page plus a balance-payment
                            // script link that carries the price; status 1 shows the paid text;
                            // any other status writes no status cell.
                            if (orderstatus == 0)
                            {

                                strHTML += "  <td><a href='/Mall/Alipay/Gobuy.aspx?oid=" + dt.Rows[j]["Order_ID"] + "'/><strong>" + LanguageHelper.GetKey("Mall_qufukuan") + "</strong></a> <a href=\"javascript:onclickbtn(" + dt.Rows[j]["Product_ZPrice"] + ");\" >余额付款</a></td>";


                            }
                            else if (orderstatus == 1)
                            { strHTML += "  <td>" + LanguageHelper.GetKey("Mall_yifukuan") + "</td>"; }
                           
                            

                            // Starts at DateTime.MinValue, so an empty end time is always earlier
                            // than now and shows as expired.
                            DateTime edates = new DateTime();
                            if (dt.Rows[j]["Order_EndTime"] != null && dt.Rows[j]["Order_EndTime"].ToString() != "")
                            {
                                edates = Convert.ToDateTime(dt.Rows[j]["Order_EndTime"]);
                            }
                            if (edates < DateTime.Now)
                            {

                                strHTML += "  <td >" + LanguageHelper.GetKey("Mall_yiguoqi") + "</td></tr>";
                            }
                            else
                            {
                                strHTML += "  <td >" + edates + "</td></tr>";
                            }
                        }

                       
                        PageDown page = new PageDown();
                        // Closing tbody and table tags go before the paging links from getfanye.
                        strHTML += "</tbody></table>";
                       strHTML+= page.getfanye(pagesize, recordCount);
                        // The search text is rebuilt from the parsed number, for example
                        // <$OrderList(10) $>, and swapped for the generated markup.
                        Htractitemlist.Replace("<$OrderList(" + pagesize + ") $>", strHTML);
                    }
                }
            }

            string DistributedUrl =
                ConfigHelper.GetAppSettings("DistributedUrl");
            template.Add("DistributedUrl", DistributedUrl);

            // TemplateOver resolves the remaining tags; Response.End then stops the request, so
            // nothing else is written after the template.
            Response.Write(template.TemplateOver(Htractitemlist.ToString()));//模板解析替标签出来
            Response.End();


        }
    }
}
