/*
 * Handles a request that posts an interaction message for a live broadcast. It reads the "key" and
 * "context" values, requires a session user, saves a new record through the data layer and writes
 * back a single number. The codes are 0 on success, 1 for a missing or empty value, 2 when no user
 * is logged in, and 3 when the insert reports fewer than one affected row.
 */
using System;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using CalroTra.Models;
using CalroTra.Dal;

namespace GARMEREL.Web.LiveTelecast
{
    /// <summary>
    /// AjaxInteract 的摘要说明
    /// </summary>
    public class AjaxInteract : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Set at the start of ProcessRequest so WriteResult can reach the response; IsReusable
        /// returns false, so each request gets its own handler instance and this field is not
        /// shared between requests.
        /// </summary>
        private HttpContext context;
        public void ProcessRequest(HttpContext context)
        {
                this.context = context;
                var key = context.Request["key"];
                var content = context.Request["context"];
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(content))
                {
                    WriteResult(1);
                    return;
                }
                var model = new PRINOVIO_LiveInteract()
                                {
                                    LiveInteract_Id = CommonHelper.GetGuid,
                                    LiveInteract_UserIP = RequestHelper.GetIP(),
                                    LiveInteract_LiveTelecastId = key,
                                    LiveInteract_Date = DateTime.Now,
                                    LiveInteract_Context = content,
                                    DeleteMark = 1
                                };
                // The record is built before this check but is saved only when a session user
                // exists; otherwise code 2 is written and nothing is stored. Appending "" turns a
                // null name or id into an empty string.
                if (RequestSession.GetSessionUser() != null)
                {
                    model.LiveInteract_UserName = RequestSession.GetSessionUser().UserName + "";
                    model.LiveInteract_UserId = RequestSession.GetSessionUser().UserId + "";
                    model.LiveInteract_IsManager = 1;
                    model.LiveInteract_IsLogin = "0";
                }
                else
                {
                    WriteResult(2);
                    return;
                }

                // Add returns a count, and any value below 1 is reported as code 3.
                var result = ADOTKS_LiveInteract.Add(model);
                if (result < 1)
                    WriteResult(3);
                else
                    WriteResult();
        }
        /// <summary>
        /// Writes the code as a bare number under a JSON content type; a successful insert, for
        /// example, produces the body 0.
        /// </summary>
        private void WriteResult(int result = 0,string name = null)
        {
            context.Response.ContentType = "application/json";
            context.Response.Write(result);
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
