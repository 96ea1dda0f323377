/*
 * Handles shopping-cart deletions for the signed-in user and answers with a numeric code. The
 * codes are 5 when nobody is signed in, 1 when rows were deleted, 2 when none were or the delete
 * threw, and 3 when a batch request has no key. Action "delesp" removes one item from the user's
 * current cart order; any other action deletes a comma-separated list of items.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using System.Web.SessionState;

namespace GARMEREL.Web.Mall.Order
{
    /// <summary>
    /// DeleteShopCart 的摘要说明
    /// </summary>
    public class DeleteShopCart : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            ADOFinance_OrderInfo adofmor = new ADOFinance_OrderInfo();
            ADOFinance_Order adooder = new ADOFinance_Order();

            string key = context.Request["key"];//商品id
            string action = context.Request["action"];//行为
            string id = context.Request["id"];//商品课件id
            string strtype = context.Request["type"];//课件类型
            if (RequestSession.GetSessionUser() == null)
            {
                context.Response.Write("5");
                // Response.End stops the request here, so the user id below is read only for
                // signed-in users.
                context.Response.End();
            }
            string userid = RequestSession.GetSessionUser().UserId.ToString();
            string where="";
            if (action == "delesp")
            {
                // The cart order id limits the delete to the user's current cart; single quotes in
                // the item id are doubled before the id goes into the filter.
                string orderid = adooder.GetCartByUserId(userid).ToString();
                string safeId = (id ?? "").Replace("'", "''");
                //课件
                if (strtype=="CS")
                {
                    where = "(append_productid is null or append_productid='') "
                    + "and product_id='" + safeId + "' and "
                    + "order_id='" + orderid + "'";
                }
                   
                else if (strtype == "SHP") //附件
                {
                    where = " append_productid='" + safeId + "' and "
                    + "order_id='" + orderid + "'";
                }
                // Type CS matches the item itself when it has no attachment id, and type SHP
                // matches rows whose append_productid is the id. A thrown error is reported the
                // same way as a delete that removed nothing.
                try
                {
                    if (adofmor.DelSHCS(where) > 0)
                    {
                        context.Response.Write(1);
                    }
                    else
                    {
                        context.Response.Write(2);
                    }
                }
                catch
                {
                    context.Response.Write(2);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(key))
                {
                    // The element after the last comma is dropped, so "12,34," becomes '12','34',
                    // with quotes doubled inside each id; this quoted list and the user id go to
                    // deleteShopCart.
                    string[] sret = key.Split(',');
                    key = "";
                    for (int i = 0; i < sret.Length - 1; i++)
                    {
                        if (i + 1== sret.Length - 1)
                        {
                            key = key + "'" + sret[i].Replace("'", "''") + "'";
                        }
                        else
                        {
                            key = key + "'" + sret[i].Replace("'", "''") + "'" + ",";
                        }
                    }
                    int num = new ADOFinance_OrderInfo().deleteShopCart(key, userid);
                    if (num <= 0)
                    {
                        context.Response.Write(2);
                    }
                    else
                    {
                        context.Response.Write(1);
                    }
                }
                else
                {
                    context.Response.Write(3);
                }
            }
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
