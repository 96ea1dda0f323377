/*
 * Renders an order detail page from an HTML template whose name comes from the requested page
 * name, sending visitors without a session user back to the site root. Comma-separated id lists
 * and count lists from the query string are used to load coursewares, shop wares, append products
 * and their detail rows. Counts are matched to items by position, and each item gets a line total
 * of count times price. The append products are written as HTML rows into the template's
 * AppendList placeholder, the two item lists are handed to the template helper, and the finished
 * page is written before the response ends.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 生意订单 - 生意订单详情
    /// </summary>
    public class Mall_Finance_Order : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Raw comma-separated count lists from the query string, one entry per item in the order
        /// the matching lists are returned.
        /// </summary>
        public string shopcountitem = "";
        public string cwcountitem = "";
        public string Prcountitem = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            CalroTra.Dal.Templates templateHelper = new CalroTra.Dal.Templates();
            string Template = ConfigHelper.GetAppSettings("Template");
            StringBuilder TempStr = new StringBuilder();
            // The template path is the configured template folder plus the last URL segment with
            // "aspx" replaced by "htm", so /Mall/Mall_Finance_Order.aspx with Template set to
            // "Default" loads /Template/Default/Mall_Finance_Order.htm.
            TempStr.Append(templateHelper.HtmlCommon(Server.MapPath("/Template/" + Template + "/" + this.Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            if (RequestSession.GetSessionUser() == null)
            {
                // The single-argument Response.Redirect ends the response, so the rest of the
                // method runs only for a signed-in user.
                Response.Redirect("/");
            }
            else
            {
                templateHelper.Add("userid", RequestSession.GetSessionUser().UserId);
            }
            // Each id list is passed on with two single quotes appended, so a missing parameter
            // becomes just that two-quote string instead of null.
            string OrderItem = Request.QueryString["paitem"] + "''";
            string CoursewareItem = Request.QueryString["Citem"] + "''";
            string ShopwareIdItem = Request.QueryString["Pitem"] + "''";
            shopcountitem = Request.QueryString["shopcountitem"];
            cwcountitem = Request.QueryString["cwcountitem"];
            Prcountitem = Request.QueryString["Prcountitem"];
            string[] cwcount = null;
            IList<Base_AppendProduct> basp =null;


            DataTable TSD = null;
            ADOBase_AppendShopWare ADAPSP=null;


            IList<PRINOVIO_Courseware> ListCW = null;
            IList<Base_AppendShopWare> ListSW = null;

            ADOBase_AppendProductDetail abpd = new ADOBase_AppendProductDetail();
             ADAPSP = new ADOBase_AppendShopWare();

            ListCW = new ADOTKS_Courseware().GetCwByKey(CoursewareItem);
            ListSW = ADAPSP.GetBwapBykey(ShopwareIdItem);

            basp = new ADOBase_AppendProduct().GetAppendByKey(OrderItem);
            TSD = new ADOBase_AppendProductDetail().GetAllByKey(OrderItem);
            if (ListCW.Count != 0)
            {
                int i = 0;
                // Counts are assigned by position: the i-th courseware takes the i-th entry. For
                // example, "2,3" with prices 10 and 5 gives Cmoney "20" and "15". The list needs
                // at least as many entries as there are items, and each entry must parse as an
                // integer.
                cwcount = cwcountitem.Split(',');
                foreach (PRINOVIO_Courseware lc in ListCW)
                {
                    lc.Count = cwcount[i];
                    i++;
                    lc.Cmoney = (int.Parse(lc.Count) * lc.Courseware_Price).ToString();
                }
            }
            if (ListSW.Count != 0)
            {
                int i = 0;
                // Shop wares follow the same positional rule, using the shopcountitem list and
                // ShopWare_Price.
                cwcount = shopcountitem.Split(',');
                foreach (Base_AppendShopWare lc in ListSW)
                {
                    lc.Count = cwcount[i];
                    i++;
                    lc.Cmoney = (int.Parse(lc.Count) * lc.ShopWare_Price).ToString();
                }
            }
            DataView dataview = new DataView(TSD);

            // The list is built only when the placeholder occurs after the first character of the
            // template, because the check is greater than 0 rather than not -1.
            if (TempStr.ToString().IndexOf("<$AppendList $>") > 0)
            {
                StringBuilder strbasp = new StringBuilder();
                if (basp.Count != 0)
                {
                    // Starting true makes the script that shows the Dispatching element go out
                    // only once, at the first shop ware that has ShopWare_Dispatching equal to 1.
                    bool sss = true;
                    int tt = 0;
                   
                    // Product counts are read by position as well, and tt moves forward once per
                    // append product, after that product's detail rows are written.
                    cwcount = Prcountitem.Split(',');
                    foreach (Base_AppendProduct bp in basp)
                    {
                        strbasp.Append("<tr >");
                        strbasp.Append("  <div style=\" display:none\" name=\"P_append\">" + bp.AppendProduct_ID + " </div>");
                        strbasp.Append("<td><img src=\"" + bp.AppendProduct_Photo + "\" width=\"50px;\" height=\"50px;\" alt=\"" + bp.AppendProduct_Name + "\" /></td>");
                        strbasp.Append("<td><a href=\"javascript:ahref('/Mall/Mall_ProductInfo.aspx?id=" + bp.AppendProduct_ID + "')\">" + bp.AppendProduct_Name + "</a></td>");
                        strbasp.Append("<td> <span id=\"Count_" + bp.AppendProduct_ID + "\" name=\"CountP_Name\">" + cwcount[tt] + "</span></td>");
                        strbasp.Append("<td> <div id=\"P_" + bp.AppendProduct_ID + "\">" + bp.AppendProduct_Price + "</div></td>");
                        strbasp.Append("<td> <div id=\"CountP_" + bp.AppendProduct_ID + "\" class=\"sizecolor\" name=\"CountPrice\">" + bp.AppendProduct_Price * int.Parse(cwcount[tt]) + "</div></td>");
                        strbasp.Append("</tr><tr><td colspan=\"4\"><table>");

                        // The same DataView is reused for every product, and resetting its filter
                        // limits the loop to the detail rows of the current product.
                        dataview.RowFilter = "AppendProduct_ID='" + bp.AppendProduct_ID + "'";
                        foreach (DataRowView DR in dataview)
                        {
                            strbasp.Append("<tr>");
                            // Type "4" details are shop wares, looked up one by one for their
                            // photo and dispatching flag. Type "2" details link to the mall info
                            // page, and any other type shows its name without a link.
                            if (bp.AppendProduct_Type.ToString() == "4")
                            {
                                Base_AppendShopWare asw = ADAPSP.GetByKey(DR["AppendProductDetail_OtherID"] + "");
                                if (asw.ShopWare_Dispatching == 1)
                                {
                                    if (sss)
                                    {
                                        strbasp.Append("<script>jQuery(\"#Dispatching\").show();</script>");
                                    }
                                    sss = false;
                                }

                                strbasp.Append("<td><img src='" + asw.ShopWare_Photo + "' width='50px' height='50px'/></td>");
                                strbasp.Append("<td><a href=\"/Mall/Mall_AppendShopInfo.aspx?id=" + DR["AppendProductDetail_OtherID"] + "\">" + DR["AppendProductDetail_OtherName"] + "</a></td>");
                            }
                            else if (bp.AppendProduct_Type.ToString() == "2")
                            {
                                strbasp.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + DR["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");
                                strbasp.Append("<td><a href=\"/Mall/Mall_Info.aspx?id=" + DR["AppendProductDetail_OtherID"] + "\">" + DR["AppendProductDetail_OtherName"] + "</a></td>");
                            }
                            else
                            {
                                strbasp.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + DR["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");

                                strbasp.Append("<td>" + DR["AppendProductDetail_OtherName"] + "</td>");
                            }
                            strbasp.Append("</tr>");
                        }
                        tt++;
                        strbasp.Append("</td></table></tr>");
                    }

                    TempStr.Replace("<$AppendList $>", strbasp.ToString());

                }
                else
                {
                    // With no append products, the placeholder is removed so it does not appear in
                    // the page.
                    TempStr.Replace("<$AppendList $>", "");
                }
            }
            // The lists, now carrying their counts and line totals, are registered under the keys
            // cws and basw for the template helper to use when it renders.
            templateHelper.Add("cws", ListCW);
            templateHelper.Add("basw", ListSW);

            String DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            templateHelper.Add("DistributedUrl", DistributedUrl);

            // TemplateOver produces the final markup, and Response.End stops any further page
            // output after it.
            Response.Write(templateHelper.TemplateOver(TempStr.ToString()));
            Response.End();
        }
    }
}
