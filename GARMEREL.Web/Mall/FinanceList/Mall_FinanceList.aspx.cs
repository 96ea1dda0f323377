/*
 * Builds the account-detail page for the signed-in member by filling placeholders in a theme
 * template with HTML table rows, and redirects to the login page when no session user exists. A
 * member summary row comes from the member record. Order-info rows are split into plain purchases
 * and grouped attachment purchases, and a separate query supplies account records. Each block of
 * rows goes into its own placeholder, and the finished markup is written directly without
 * TemplateOver.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using GARMEREL.Busines;
using System.Data;
using System.Text;
using CalroTra.Models;
using RM.Common.DotNetBean;
using System.Web.SessionState;

namespace GARMEREL.Web.Mall.FinanceList
{
    /// <summary>
    /// 内容：账务明细显示成交记录
    /// </summary>
    public partial class Mall_FinanceList : System.Web.UI.Page, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() != null)
            {
                CalroTra.Dal.Templates html = new CalroTra.Dal.Templates();
                String theme = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
                StringBuilder htmls = new StringBuilder();

                htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + theme + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

                string userid = RequestSession.GetSessionUser().UserId.ToString();


                string text = "";
                string text1 = "";
                string text2 = "";

                #region 账户明细
                // The member summary is loaded only when the template contains this placeholder;
                // the Replace below runs either way, so without a summary the placeholder is
                // removed with an empty string.
                if (htmls.ToString().IndexOf("<$Financemember") > 0)//账户明细
                {
                    PRINOVIO_Member_Main model = new ADOTKS_Member_Main().GetByKey(userid);
                    text += "<tr >";
                    text += "  <td >" + model.FIN_BillCount + "</td>";
                    text += "  <td >" + model.FIN_ConsumedMoney + "</td>";
                    text += "  <td >" + model.FIN_DiscountMoney + "</td>";
                    text += "  <td >" + model.FIN_AvailableMoney + "</td></tr>";
                }
                htmls.Replace("<$Financemember $>", text);// 账户明细

                #endregion

                #region 财务记录
                // The buffers are reset here: text now collects account records, text1 plain
                // purchases and text2 grouped attachment purchases.
                text = string.Empty;
                text1 = string.Empty;
                text2 = string.Empty;
                DataTable mealDT = new ADOFinance_OrderInfo().GetOrderInfoSelectCowe(userid);
                // A row counts as a standalone purchase when its append_productid is empty or
                // equals its product_id; these rows are ordered newest first.
                DataRow[] appendsRows = mealDT.Select("append_productid ='' or product_id = append_productid", "Account_Date Desc,Account_ID");
                // All other rows belong to an attachment product. Sorting them by date, order and
                // append id keeps the rows of one group next to each other, which the merging loop
                // below relies on.
                DataRow[] attachment = mealDT.Select("not (append_productid ='' or product_id = append_productid)", "Account_Date Desc,Order_id,append_productid");
                // Account records for this member are requested newest first.
                DataTable coweDT = new ADOFinance_OrderInfo().GetOrderInfoSelectwater("Member_ID='" + userid + "' order by Account_Date Desc");
                if (appendsRows != null)
                {
                    foreach (DataRow itemRow in appendsRows)
                    {

                        DataRow dr = itemRow;
                        text1 += " <tr>";
                        text1 += "  <td>" + dr["Account_ID"] + "</td>";
                        text1 += "  <td>" + dr["Product_Name"] + "</td>";
                        text1 += "  <td>" + dr["Product_Number"] + "</td>";
                        text1 += "  <td><strong>" + dr["Product_ZPrice"] + "</strong></td>";
                        text1 += "  <td>" + dr["Account_Date"] + "</td>";
                        text1 += "  <td >" + dr["UserName"] + "</td></tr>";

                    }

                }
                // Consecutive rows that share appendproduct_name and Order_id become one table row
                // whose product column lists each Product_Name followed by "、". For example, rows
                // (order 1, A, p1), (order 1, A, p2), (order 2, A, p3) give two rows, one with
                // "p1、p2、" and one with "p3、".
                if (attachment != null && attachment.Count() > 0)
                {
                    int num = 0;
                    string appendsId = attachment[0]["appendproduct_name"].ToString();
                    string orderid = attachment[0]["Order_Id"].ToString();

                    for (int i = 0; i < attachment.Count(); i++)
                    {

                        // A new row opens on the first item, or whenever the name or the order
                        // differs from the previous item.
                        if (!attachment[i]["appendproduct_name"].ToString().Equals(appendsId) || !attachment[i]["Order_id"].ToString().Equals(orderid) || i == 0)
                        {
                            text2 += " <tr>";
                            text2 += "  <td>" + attachment[i]["Account_ID"] + "</td>";
                            text2 += "  <td>" + attachment[i]["appendproduct_name"] + "</td>";
                            text2 += "  <td>" + attachment[i]["Product_Number"] + "</td>";
                            text2 += "  <td><strong>" + attachment[i]["Product_ZPrice"] + "</strong></td>";
                            text2 += "  <td>";
                        }
                        text2 += attachment[i]["Product_Name"]+"、";
                        appendsId = attachment[i]["appendproduct_name"].ToString();
                        orderid = attachment[i]["Order_id"].ToString();
                        // The row is closed on the last item, or when the next item starts a
                        // different group; the date and user come from the group's last item.
                        if ((i + 1) == attachment.Count())
                        {
                            text2 += "</td>";
                            text2 += "  <td>" + attachment[i]["Account_Date"] + "</td>";
                            text2 += "  <td >" + attachment[i]["UserName"] + "</td></tr>";
                        }
                        else if (!attachment[i + 1]["Order_id"].ToString().Equals(orderid) || !attachment[i + 1]["appendproduct_name"].ToString().Equals(appendsId))
                        {
                            text2 += "</td>";
                            text2 += "  <td>" + attachment[i]["Account_Date"] + "</td>";
                            text2 += "  <td >" + attachment[i]["UserName"] + "</td></tr>";
                        }
                    }

                }
                if (coweDT != null)
                {
                    foreach (DataRow dr in coweDT.Rows)
                    {
                        text+=" <tr>";
                        text+="  <td>" + dr["Account_ID"] + "</td>";
                        text += "  <td><strong>" + dr["Account_VIP"] + "</strong></td>";
                        text += "  <td>" + dr["Account_Type"] + "</td>";
                        text += "  <td>" + dr["Account_Date"] + "</td>";
                        text += "  <td >" + dr["UserName"] + "</td></tr>";

                    }
                }
                // Grouped attachments fill FinancemealList, plain purchases fill FinanceCoweList
                // and account records fill FinanceList.
                htmls.Replace("<$FinancemealList $>", text2);
                htmls.Replace("<$FinanceCoweList $>",text1);
                htmls.Replace("<$FinanceList $>", text);
                #endregion
                Response.Write(htmls);
                Response.End();
            }
            else
            {
                // Anonymous visitors get no page content and are sent to the login page.
                Response.Redirect("/Frame/Login.aspx");

            }
        }
    }
}
