/*
 * Answers a shop-name search. Rows matching the key request value become cells of an HTML table,
 * and clicking a cell calls the client function SelectShop with that row's id and name. A null
 * result writes an empty body.
 */
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Text;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall.AppendShop
{
    /// <summary>
    /// GetAppendShop 的摘要说明
    /// </summary>
    public class GetAppendShop : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        { 
            string searchkey = context.Request["key"];
            DataTable dt = new ADOBase_AppendShopWare().GetShopWareByLikeName(searchkey);
            if (dt != null)
            {
                StringBuilder sbString = new StringBuilder();
                sbString.Append("<table class=\"grid\">");
                foreach (DataRow dr in dt.Rows)
                {
                    // The name is JavaScript-escaped and then attribute-encoded because it sits
                    // inside a script string inside an onclick attribute; the visible text needs
                    // only HTML encoding.
                    sbString.Append("<tr><td onclick=\"SelectShop('" + dr["ShopWare_ID"] + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["ShopWare_Name"].ToString())) + "')\">" + HttpUtility.HtmlEncode(dr["ShopWare_Name"].ToString()) + "</td></tr>");
                }
                sbString.Append("</table>");
                context.Response.Write(sbString);
            }
            else
            {
                context.Response.Write("");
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
