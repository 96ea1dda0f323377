/*
 * Answers an HTTP request, for manager sessions only, with JSON of the user right records matching
 * a user key and status, read through a data access object with a filter clause; other callers get
 * status 401.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace GARMEREL.Web.Training.UserCE
{
    /// <summary>
    /// Implementing IRequiresSessionState gives the handler the session state that the manager
    /// check reads.
    /// </summary>
    public class GetUserCE : System.Web.IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(System.Web.HttpContext context)
        {
            if (!RM.Common.DotNetBean.RequestSession.IsManager())
            {
                context.Response.StatusCode = 401;
                return;
            }
            CalroTra.Dal.ADOTKS_UserRightCE a = new CalroTra.Dal.ADOTKS_UserRightCE();
            string key = context.Request["key"];
            if (key != null)
            {
                // Doubling single quotes keeps the key inside its quoted literal in the filter; a
                // missing key becomes User_ID=''.
                key = key.Replace("'", "''");
            }

            string status = context.Request["status"];
            int statusValue;
            // A missing or non-numeric status leaves statusValue at 0, so the filter uses
            // Status=0.
            int.TryParse(status, out statusValue);


            IList<CalroTra.Models.PRINOVIO_UserRightCE> rce = a.GetAll(" and User_ID='" + key + "' and Status=" + statusValue);
            var json = new System.Web.Script.Serialization.JavaScriptSerializer();
            string jstr = json.Serialize(rce);
            if (jstr != null && jstr != "")
            {
                context.Response.Write(jstr);
            }
            else
            {
                context.Response.Write("-1");
            }
            context.Response.End();


        }

        /// <summary>
        /// False makes ASP.NET create a new handler instance for each request.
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
