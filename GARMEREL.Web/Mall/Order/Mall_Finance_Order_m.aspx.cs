/*
 * Builds the mall order confirmation page from an HTML template named after the requested page,
 * and fills it with coursewares, shop wares and bundled append products whose keys and quantities
 * come from the query string. A caller that has no session can be signed in from uid and pwd query
 * values before the session check. Quantities arrive as comma-separated lists, and each count is
 * matched by position to the item the data layer returns at that position. Each line total is the
 * count times the unit price. Append products are written as HTML straight into the "<$AppendList
 * $>" marker, and the courseware and shop-ware lists go to the template engine, which renders the
 * final response.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using RM.DataBase;
namespace GARMEREL.Web.Mall.Order
{
    public partial class Mall_Finance_Order_m : System.Web.UI.Page,System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Logger used for the request path, the account signed in from the query string, and
        /// requests turned away for having no session.
        /// </summary>
        LogHelper log = new LogHelper("abc");
        /// <summary>
        /// These three hold raw comma-separated counts from the query string. The entry at position
        /// n is the quantity for the nth item of the matching list.
        /// </summary>
        public string shopcountitem = "";
        public string cwcountitem = "";
        public string Prcountitem = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            log.WriteLog(Request.Url.GetLeftPart(UriPartial.Path));
            ////网站带分享过来时。需要判断session是否登录过
            if (!string.IsNullOrEmpty(Request.QueryString["uid"]) && !string.IsNullOrEmpty(Request.QueryString["pwd"]) && RequestSession.GetSessionUser() == null)
            {
                var account = Request.QueryString["uid"];//帐号
                var pwd = Request.QueryString["pwd"];//密码       
                RM_UserInfo_Dal urDal = new RM_UserInfo_Dal();
                // Any returned row counts as a successful login, and only the first row fills the
                // session user.
                DataTable dt = urDal.UserLogin2(account.Trim(), pwd.Trim());
                if (dt != null && dt.Rows.Count > 0)
                {
                    //用户信息写入Session
                    SessionUser sessionUser = new SessionUser();
                    log.WriteLog(account);
                    sessionUser.UserId = dt.Rows[0]["User_ID"].ToString();
                    sessionUser.UserAccount = dt.Rows[0]["User_Account"].ToString();
                    // The display name combines name and account, e.g. User_Name "Ann" and
                    // User_Account "a01" give "Ann(a01)".
                    sessionUser.UserName = dt.Rows[0]["User_Name"].ToString() + "(" + dt.Rows[0]["User_Account"].ToString() + ")";
                    sessionUser.RoleType = dt.Rows[0]["User_RoleType"].ToString();
                    sessionUser.UserPwd = dt.Rows[0]["User_Pwd"].ToString();
                    sessionUser.Open = "";
                    RequestSession.AddSessionUser(sessionUser);

                }

            }
           
            var temps = new Templates();

            String template = ConfigHelper.GetAppSettings("Template");

            StringBuilder sb = new StringBuilder();
            // The template path comes from the last URL segment with "aspx" replaced by "htm". For
            // example, a Template setting of "T1" and a request for Mall_Finance_Order_m.aspx load
            // /Template/T1/Mall_Finance_Order_m.htm.
            sb.Append(temps.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")),""));

            // Response.Redirect with one argument ends the response, so nothing below runs for a
            // caller without a session.
            if (RequestSession.GetSessionUser() == null)
            {
                this.log.WriteLog("GetOver" + "|" + Request.QueryString["uid"]);
                Response.Redirect("/");
            }

            // Two single quotes are appended to each key list before it goes to the lookups. An
            // absent parameter therefore becomes just "''".
            var item = Request.QueryString["paitem"] + "''";
            var item1 = Request.QueryString["Citem"] + "''";
            var item2 = Request.QueryString["Pitem"] + "''";
            shopcountitem = Request.QueryString["shopcountitem"];
            cwcountitem = Request.QueryString["cwcountitem"];
            Prcountitem = Request.QueryString["Prcountitem"];

            var appendDetailDal = new ADOBase_AppendProductDetail();
            ADOBase_AppendShopWare dal1 = new ADOBase_AppendShopWare();
            IList<PRINOVIO_Courseware> listCs = new ADOTKS_Courseware().GetCwByKey(item1);
            IList<Base_AppendShopWare> listBw = dal1.GetBwapBykey(item2);
            IList<Base_AppendProduct> listP = new ADOBase_AppendProduct().GetAppendByKey(item);
            DataTable dt2 = new ADOBase_AppendProductDetail().GetAllByKey(item);
            string[] citem;
            // Counts are assigned by position, so cwcountitem must be present and hold at least as
            // many entries as listCs has items; otherwise the Split or the index throws.
            if (listCs.Count != 0)
            {
                int i = 0;
                citem = cwcountitem.Split(',');
                foreach (var p in listCs)
                {
                    p.Count = citem[i];
                    i++;
                    // Line total as text, e.g. count "3" at price 20 gives "60". A non-numeric
                    // count makes int.Parse throw.
                    p.Cmoney = (int.Parse(p.Count) * p.Courseware_Price).ToString();
                }
            }
            if (listBw.Count != 0)
            {
                int i = 0;
                // Same positional rule as above, applied to shopcountitem and listBw.
                citem = shopcountitem.Split(',');
                foreach (var p in listBw)
                {
                    p.Count = citem[i];
                    i++;
                    p.Cmoney = (int.Parse(p.Count) * p.ShopWare_Price).ToString();
                }
            }
            DataView dv=new DataView(dt2);
            // The append-product HTML is built only when the loaded template carries the marker.
            if (sb.ToString().IndexOf("<$AppendList $>") > 0)
            {
                StringBuilder sbz = new StringBuilder();
                if (listP.Count != 0)
                {
                    // This flag makes the script that shows #Dispatching get emitted at most once.
                    // It fires on the first type-4 detail whose shop ware has ShopWare_Dispatching
                    // equal to 1.
                    Boolean falgs = true;
                    // Position into Prcountitem, advanced once per append product so the nth
                    // product reads the nth count.
                    int countss = 0;
                    citem = Prcountitem.Split(',');
                    foreach (var p in listP)
                    {
                        sbz.Append("<tr >");
                        sbz.Append("  <div style=\" display:none\" name=\"P_append\">" + p.AppendProduct_ID + " </div>");
                        sbz.Append("<td><img src=\"" + p.AppendProduct_Photo + "\" width=\"50px;\" height=\"50px;\" alt=\"" + p.AppendProduct_Name + "\" /></td>");
                        sbz.Append("<td><a href=\"javascript:ahref('/Mall/Mall_ProductInfo.aspx?id=" + p.AppendProduct_ID + "')\">" + p.AppendProduct_Name + "</a></td>");
                        sbz.Append("<td> <span id=\"Count_" + p.AppendProduct_ID + "\" name=\"CountP_Name\">" + citem[countss] + "</span></td>");
                        sbz.Append("<td> <div id=\"P_" + p.AppendProduct_ID + "\">" + p.AppendProduct_Price + "</div></td>");
                        // Row total is price times count, e.g. price 15 with count "2" writes 30.
                        sbz.Append("<td> <div id=\"CountP_" + p.AppendProduct_ID + "\" class=\"sizecolor\" name=\"CountPrice\">" + p.AppendProduct_Price * int.Parse(citem[countss]) + "</div></td>");
                        sbz.Append("</tr><tr><td colspan=\"4\"><table>");
                        // One view is reused for every product, and the filter is reset each time
                        // to that product's detail rows from dt2.
                        dv.RowFilter = "AppendProduct_ID='" + p.AppendProduct_ID + "'";
                        foreach (DataRowView k in dv)
                        {
                            sbz.Append("<tr>");
                            // Type "4" details are shop wares looked up one by one through dal1
                            // for their photo and dispatching flag. Type "2" details link to
                            // Mall_Info. Every other type shows the courseware image with a plain
                            // name.
                            if (p.AppendProduct_Type.ToString() == "4")
                            {
                                var pr = dal1.GetByKey(k["AppendProductDetail_OtherID"] + "");
                                if (pr.ShopWare_Dispatching == 1)
                                {
                                    if (falgs == true)
                                    {
                                        sbz.Append("<script>jQuery(\"#Dispatching\").show();</script>");
                                    }
                                    falgs = false;
                                }
                                sbz.Append("<td><img src='" + pr.ShopWare_Photo + "' width='50px' height='50px'/></td>");
                                sbz.Append("<td><a href=\"/Mall/Mall_AppendShopInfo.aspx?id=" + k["AppendProductDetail_OtherID"] + "\">" + k["AppendProductDetail_OtherName"] + "</a></td>");
                            }
                            else if (p.AppendProduct_Type.ToString() == "2")
                            {
                                sbz.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + k["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");
                                sbz.Append("<td><a href=\"/Mall/Mall_Info.aspx?id=" + k["AppendProductDetail_OtherID"] + "\">" + k["AppendProductDetail_OtherName"] + "</a></td>");
                            }
                            else
                            {
                                sbz.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + k["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");
                                sbz.Append("<td>" + k["AppendProductDetail_OtherName"] + "</td>");
                            }
                            sbz.Append("</tr>");
                        }
                        countss++;
                        sbz.Append("</td></table></tr>");

                    }
                    // Replace substitutes every occurrence of the marker with the built rows.
                    sb.Replace("<$AppendList $>", sbz.ToString());
                }
                else
                {
                    // With no append products the marker is cleared so it does not reach the
                    // output.
                    sb.Replace("<$AppendList $>", "");
                }
            }

            // These keyed values are registered on temps for TemplateOver, which renders the
            // assembled page.
            temps.Add("cws", listCs);
            temps.Add("basw", listBw);
            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            temps.Add("DistributedUrl", DistributedUrl);
            Response.Write(temps.TemplateOver(sb.ToString()));
            // Response.End stops page processing after the template is written, so the page's own
            // markup is not rendered.
            Response.End();

        }
    }
}
