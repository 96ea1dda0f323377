/*
 * Writes the signed-in user's cart count from GetByCartCount as plain text: the count when it is
 * positive, otherwise "0". Without a session user the response body stays empty.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetJson;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall.Order
{
    /// <summary>
    /// GetByCart 的摘要说明
    /// </summary>
    public class GetByCart : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        //声明SESSION对象
        private SessionUser user = RequestSession.GetSessionUser();
        public void ProcessRequest(HttpContext context)
        {
            string U_ID = "";
            // The field is filled at construction, but it is read again here so the current
            // request's session user is the one used.
            user = RequestSession.GetSessionUser();
            if (user != null)
            {
                U_ID = user.UserId.ToString();
                int Qty = new ADOFinance_OrderInfo().GetByCartCount(U_ID);
                // Zero and negative counts are both written as "0".
                if (Qty > 0)
                {
                    context.Response.Write(Qty);
                }
                else
                {
                    context.Response.Write("0");
                }
                context.Response.End();
           
            }
            else
            {
                
            }
           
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
