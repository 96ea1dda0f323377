/*
 * Saves and returns a time value for each pair of session user and courseware through
 * HashOperator, in the hash "Time". With action=set it stores the posted time; with action=get it
 * writes back the stored value, or "0" when none exists. The field name is the user id followed
 * directly by the courseware id from the query string "key".
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetRedis;
using System.Web;

namespace GARMEREL.Web.Training.Learn
{
    /// <summary>
    /// CSStuTime 的摘要说明
    /// </summary>
    public class CSStuTime : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            HashOperator hash_operator = new HashOperator();
            // The courseware id is read only from the query string, while time and action go
            // through Request[], which also checks form values.
            string CoursewareId = context.Request.QueryString["key"];
            string time = context.Request["time"];
            string action = context.Request["action"];
            string userId = RequestSession.GetSessionUser().UserId.ToString();
            if (action == "set")
            {
                // There is no separator, so user "12" with courseware "3" and user "1" with
                // courseware "23" both map to field "123".
                hash_operator.Set<string>("Time", userId + CoursewareId, time);
            }
            else if (action == "get")
            {
                string times = hash_operator.Get<string>("Time", userId + CoursewareId);
                if (string.IsNullOrEmpty(times))
                {
                    times = "0";
                }
                context.Response.Write(times);
            }
            // Any other action value ends here with an empty body.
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
