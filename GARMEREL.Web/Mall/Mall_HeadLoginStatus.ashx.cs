/*
 * Reports the header's login state as plain text: with id=1 it removes the session user, clears
 * the session and redirects to the site root; otherwise it writes the current user's UserName, or
 * "end" when nobody is logged in.
 */
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using RM.Common.DotNetUI;
using GARMEREL.Busines;


namespace GARMEREL.Web.Mall
{
    public class Mall_HeadLoginStatus : IHttpHandler, IRequiresSessionState
    {
        SessionUser user = RequestSession.GetSessionUser();
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            user = RequestSession.GetSessionUser();//字段初始化时还没有 Session, 在此取登录用户

            string id = context.Request["id"];
            if (id == "1")
            {
                RequestSession.DelSessionUser();
                context.Session.Clear();

                context.Response.Redirect("/");
                context.Response.End();
            }
            else
            {
                if (user != null)
                {
                    context.Response.Write(user.UserName.ToString());
                    context.Response.End();
                }
                else
                {
                    context.Response.Write("end");
                    context.Response.End();
                }

            }
        }

        /// <summary>
        /// Returns false so ASP.NET creates a fresh handler per request, which matters because the
        /// user field holds per-request state.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
