/*
 * Reads the user id, user name, content and title from the request, but stores and writes nothing,
 * so every request gets an empty response.
 */
using System.Web;

namespace GARMEREL.Web.Training.UserMessige
{
    /// <summary>
    /// AddMessige 的摘要说明
    /// </summary>
    public class AddMessige : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            string userid = context.Request["userid"];
            string username = context.Request["username"];
            string Content = context.Request["Content"];
            string Title = context.Request["Title"];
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
