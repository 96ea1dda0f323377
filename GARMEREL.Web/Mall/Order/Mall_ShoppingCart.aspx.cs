/*
 * Builds the shopping cart page for the logged-in user from an HTML template chosen by
 * configuration. For each of the user's append products it writes a table row with a checkbox,
 * quantity controls and price cells wired to client-side script. A hidden nested table follows,
 * listing the product's detail rows filtered from one DataTable. The finished HTML replaces the
 * list placeholder, several user lists are handed to the template engine, and the rendered page is
 * written before the response ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using CalroTra.Models;
using System.Text;
using RM.Common.DotNetBean;
using System.Web.Services;
using System.Web.SessionState;
using System.Data.SqlClient;

namespace GARMEREL.Web.Mall.Order
{
    public partial class Mall_ShoppingCart : System.Web.UI.Page, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                // Response.Redirect ends the response, so the code below runs only when a session
                // user exists.
                Response.Redirect("/Frame/Login.aspx");
            }

            Templates templates = new Templates();
            string indexurl = ConfigHelper.GetAppSettings("Template");
            StringBuilder stringtemplate = new StringBuilder();
            string UserID = RequestSession.GetSessionUser().UserId.ToString();
            // The template file is named after the last URL segment with "aspx" changed to "htm".
            // For example, ".../Mall_ShoppingCart.aspx" loads "/Template/<configured
            // folder>/Mall_ShoppingCart.htm".
            stringtemplate.Append(templates.HtmlCommon(Server.MapPath("/Template/" + indexurl + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

            ADOBase_AppendShopWare bwap = new ADOBase_AppendShopWare();
            IList<Base_AppendShopWare> Userbwap = bwap.GetUserBwapBykey(UserID);
            IList<PRINOVIO_Courseware> Usercws = new ADOTKS_Courseware().GetUserCwByKey(UserID);
            IList<Base_AppendProduct> appendlist = new ADOBase_AppendProduct().GetUserAppendByKey(UserID);
            ADOBase_AppendProductDetail apdlist = new ADOBase_AppendProductDetail();
            
            // All detail rows for the user are loaded once here and filtered for each product
            // below, not fetched per product.
            DataTable apddt= new ADOBase_AppendProductDetail().GetUserAllByKey(UserID);
            DataView dv = new DataView(apddt);
            // The list is built only when the placeholder appears after the first character of the
            // template; otherwise the placeholder is cleared.
            if (stringtemplate.ToString().IndexOf("<$AppendList $>") > 0)
            {
                
                StringBuilder html = new StringBuilder();
                if (appendlist != null)
                {
                    // The flag is shared across all products so the script that shows the delivery
                    // section is written at most once, at the first item that needs delivery.
                    bool flg = true;
                    foreach (Base_AppendProduct append in appendlist)
                    {
                       
                        html.Append("<tr >");
                        html.Append("<div style=\" display:none\" name=\"P_append\">" + append.AppendProduct_ID + " </div>");
                        // The checkbox ID "APCount_<id>", the quantity box "Count_<id>" and the
                        // price span "P_<id>" are passed by name to the page's script functions,
                        // which tie the controls of one row together.
                        html.Append("    <td><input type=\"checkbox\" name=\"Pappend_che\" id=\"APCount_" + append.AppendProduct_ID + "\" alt=\"1\" attr=\"chenk_box\" value=\"" + append.AppendProduct_ID + "\" checked=\"true\" onclick=\"chang_jisuan(this)\" /> </td>");
                        html.Append("<td><img src=\"" + append.AppendProduct_Photo + "\" width=\"50px;\" height=\"50px;\" alt=\"" + append.AppendProduct_Name + "\" /></td>");
                        html.Append("<td><a href=\"javascript:ahref('/Mall/Mall_ProductInfo.aspx?id=" + append.AppendProduct_ID + "')\">" + append.AppendProduct_Name + "</a> <img src=\"/Template/default/Images/down.gif\" onclick=\"tableshow(this,'" + append.AppendProduct_ID + "')\" width='18' height='19' title='"+LanguageHelper.GetKey("Mylearn-ckmx", "") + "' /></td>");
                        html.Append("<td>  <img src=\"/Themes/Images/32/209.png\" alt=\"Count_" + append.AppendProduct_ID + "\" width=\"13;\" id=\"Img2\" height=\"13\"onclick=\"NumberDel(this,'P_" + append.AppendProduct_ID + "','APCount_" + append.AppendProduct_ID + "')\" /><input type=\"text\" id=\"Count_" + append.AppendProduct_ID + "\" name=\"CountP_Name\" value=\"1\" onchange=\"CountChange(this,'P_" + append.AppendProduct_ID + "','APCount_" + append.AppendProduct_ID + "')\" /><img src=\"/Themes/Images/32/207.png\" alt=\"Count_" + append.AppendProduct_ID + "\" width=\"13;\" id=\"Img1\" height=\"13\" onclick=\"NumberAdd(this,'P_" + append.AppendProduct_ID + "','APCount_" + append.AppendProduct_ID + "')\" /></td>");
                        html.Append("<td> <span id=\"P_" + append.AppendProduct_ID + "\">" + append.AppendProduct_Price + "</span> " + append.AppendProduct_Unit + "</td>");
                        // The row total starts out equal to the unit price because the quantity
                        // box starts at 1.
                        html.Append("<td> <span id=\"CountP_" + append.AppendProduct_ID + "\" class=\"sizecolor\" name=\"CountPrice\">" + append.AppendProduct_Price + "</span>  " + append.AppendProduct_Unit + "</td>");
                        html.Append("<td><button type=\"button\" class=\"btn btn-xs\"  onclick=\"DeleteShop(this)\" name=\"" + append.AppendProduct_ID + "\" data=\"SHP\">X</button></td>");
                        // The nested table "table_<id>" is hidden; the arrow image's tableshow
                        // call toggles it for this product.
                        html.Append("</tr><tr><td colspan=\"5\"><table id=\"table_" + append.AppendProduct_ID + "\" style=\"display:none;\">");

                        // Setting RowFilter again for each product reuses the same view and
                        // narrows it to this product's detail rows.
                        dv.RowFilter = "AppendProduct_ID='" + append.AppendProduct_ID + "'";
                        foreach (DataRowView apd in dv)
                        {
                            html.Append("<tr>");
                            // The detail type text picks the layout: 商品 (goods) loads the ware
                            // record for its photo and delivery flag. 课程 (course) links to the
                            // course page, while 直播 (live), 章节 (chapter) and any other type show
                            // only the name. All types except goods use the courseware image
                            // handler.
                            if (apd["AppendProductDetail_Type"].ToString() == "商品")
                            {
                                
                                Base_AppendShopWare shopware = bwap.GetByKey(apd["AppendProductDetail_OtherID"] + "");
                                //判断商品是否需要物流
                                if (shopware.ShopWare_Dispatching == 1)
                                {
                                    if (flg)
                                    {
                                        html.Append("<script>jQuery(\"#Dispatching\").show();</script>");


                                    }
                                    flg = false;
                                }
                                
                                html.Append("<td><img src='" + shopware.ShopWare_Photo + "' width='50px' height='50px'/></td>");
                                html.Append("<td><a href=\"javascript:ahref('/Mall/Mall_AppendShopInfo.aspx?id=" + shopware.ShopWare_ID + "')\"\">" + apd["AppendProductDetail_OtherName"] + "</a></td><td>商品</td>");
                            }
                            else if (apd["AppendProductDetail_Type"].ToString() == "课程")
                            {
                                html.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + apd["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");
                                html.Append("<td><a href=\"javascript:ahref('/Mall/Mall_Info.aspx?id=" + apd["AppendProductDetail_OtherID"] + "')\">" + apd["AppendProductDetail_OtherName"] + "</a></td><td>课程</td>");
                            }
                            else if (apd["AppendProductDetail_Type"].ToString() == "直播")
                            {
                                html.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + apd["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");
                                html.Append("<td>" + apd["AppendProductDetail_OtherName"] + "</td><td>直播</td>");
                            }
                            else if (apd["AppendProductDetail_Type"].ToString() == "章节")
                            {
                                html.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + apd["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");
                                html.Append("<td>" + apd["AppendProductDetail_OtherName"] + "</td><td>章节</td>");
                            }
                            else 
                            {
                                html.Append("<td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + apd["AppendProductDetail_OtherID"] + "' width='50px' height='50px'/></td>");
                                html.Append("<td>" + apd["AppendProductDetail_OtherName"] + "</td><td></td>");
                            }
                            html.Append("</tr>");
                        }
                        html.Append("</td></table></tr>");
                    }


                }
                stringtemplate.Replace("<$AppendList $>", html.ToString());
            }
            else
            {
                stringtemplate.Replace("<$AppendList $>", "");
            }

            // These values are handed to the template engine under the given names, for use by
            // tags in the template; TemplateOver renders them below.
            templates.Add("cws", Usercws);
            templates.Add("basw", Userbwap);
            templates.Add("userid", RequestSession.GetSessionUser().UserId.ToString());
            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            templates.Add("DistributedUrl", DistributedUrl);
            Response.Write(templates.TemplateOver(stringtemplate.ToString()));
            // Ending the response stops any further page output after the rendered template is
            // written.
            Response.End();
        }
    }
}
