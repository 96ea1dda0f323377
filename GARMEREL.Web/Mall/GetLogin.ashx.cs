/*
 * Reports or acts on the session user's login state. When an "id" query value is given, a
 * logged-in user is redirected to the order page for that id, and anyone else goes to the login
 * page. Without an id, the handler writes "1" or "0" as plain text.
 */
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// getlogin 的摘要说明
    /// </summary>
    public class GetLogin : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string Url = context.Request.QueryString["id"];
            if (Url != null && Url != "")
            {
                if (RequestSession.GetSessionUser() != null)
                {
                    // Response.Redirect(url) ends the response itself, so the End call at the
                    // bottom is reached only in the text branch.
                    context.Response.Redirect("/Mall/Order/Mall_Finance_Order.aspx?id=" + Url);
                }
                else
                {
                    context.Response.Redirect("/Template/default/Mall_Login.html");
                }
            }
            else
            {
                if (RequestSession.GetSessionUser() != null)
                {
                    context.Response.Write("1");
                }
                else
                {
                    context.Response.Write("0");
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
