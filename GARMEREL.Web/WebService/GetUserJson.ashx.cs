/*
 * Returns the session's current user object as JSON in a text/plain response.
 * IRequiresSessionState lets RequestSession reach the session from this handler.
 */
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using RM.Common.DotNetJson;

namespace GARMEREL.Web.WebService
{
    /// <summary>
    /// Summary description for GetUserJson
    /// </summary>
    public class GetUserJson : IHttpHandler, IRequiresSessionState
    {

        /// <summary>
        /// 获取系统用户实体类的json输出
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            SessionUser sessionUser = RequestSession.GetSessionUser();
            context.Response.ContentType = "text/plain";
            context.Response.Write(JsonHelper.ObjectToJson(sessionUser));
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
