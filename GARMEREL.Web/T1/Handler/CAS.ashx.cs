/*
 * Stores a message taken from query-string values. Title and content arrive base64-encoded and are
 * decoded with MyBase64.base64Decode before studentInfo.InsertMessage is called, and the reply is
 * plain text "yes" or "no".
 */
using System.Web;
using T1Dal;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.T1.Handler
{
    /// <summary>
    /// 成功案例数据接口例如:/T1/Handler/CAS.ashx?title=...&content=...&Contactway=...
    /// </summary>
    public class CAS : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            // Both title and content must be present, or the reply is an empty text/plain body.
            // Contactway is optional, defaults to an empty string and is stored without decoding.
            if (context.Request.QueryString["title"] != null && context.Request.QueryString["content"] != null)
            {
                string title = context.Request.QueryString["title"].ToString();
                string content = context.Request.QueryString["content"].ToString();
                string Contactway = context.Request.QueryString["Contactway"] ?? string.Empty;
                MyBase64 mb = new MyBase64();
                title = mb.base64Decode(title);
                content = mb.base64Decode(content);
                bool state = studentInfo.InsertMessage(title, Contactway, content);
                if (state)
                {
                    context.Response.Write("yes");
                }
                else
                {
                    context.Response.Write("no");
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
