/*
 * Returns JavaScript that fills a form from a stored record. The w query value is DES-decrypted
 * into a form key, WinForms.GetFromTable loads the matching table, and the text written back is
 * meant to be run by the calling page. A missing w gives an empty body, a null table gives an
 * error alert and an empty table gives a not-found alert.
 */
using System.Web;
using System.Web.Services;
using System.Data;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetEncrypt;
namespace GARMEREL.Web.Ajax
{
    [WebService(Namespace = "http://www.shopservice.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class GetForm : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            if (context.Request.QueryString["w"] != null)
            {
                string w = DESEncrypt.Decrypt(context.Request.QueryString["w"].ToString(), "YOUR_KEY");
                WinForms form = new WinForms();
                DataTable dt = form.GetFromTable(w);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        string alertStr = "";
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // Only row 0 is used. Each column targets the input whose id is i_
                            // plus the column name, and JavaScriptStringEncode escapes quotes and
                            // line breaks so the value stays inside the string literal.
                            alertStr += "$(\"#i_" + dt.Columns[i].ColumnName + "\").val(\"" + HttpUtility.JavaScriptStringEncode(dt.Rows[0][i].ToString()) + "\");";
                        }
                        context.Response.Write(alertStr);
                    }
                    else {
                        context.Response.Write("alert(\"未找到您需要的信息！\");");
                    }
                }
                else {
                    context.Response.Write("alert(\"查询错误，请联系专业技术人员检查错误！\");");
                }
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
