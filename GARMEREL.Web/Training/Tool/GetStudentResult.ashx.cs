/*
 * An HTTP handler that, for a signed-in session user, looks up result records by the "key" request
 * value and writes them as JSON text; it returns 401 without a session user and an empty body for
 * a blank key.
 */
using RM.Common.DotNetCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Tool
{
    /// <summary>
    /// GetStudentResult 的摘要说明
    /// </summary>
    public class GetStudentResult : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // Reading the session user works only because the class implements
            // IRequiresSessionState.
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {
                context.Response.StatusCode = 401;
                return;
            }
            //取得页面的key值
            string key = context.Request["key"];
            //判断key值是否为空
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(key.Trim()))
            {
                // A whitespace-only key also lands here and ends the response with an empty body.
                context.Response.End();
            }
            else
            {
                // The key is passed on as an exam id.
                List<PRINOVIO_ToolResuSou> results = ADOTKS_ToolResuSou.GetDataListByExamId(key);
                var json = new System.Web.Script.Serialization.JavaScriptSerializer();
                if (results == null || results.Count < 1)
                {
                    // Serializing an empty list writes "[]", so callers still receive a JSON
                    // array.
                    context.Response.Write(json.Serialize(new List<string>()));
                    context.Response.End();
                }
                else
                {
                    context.Response.Write(json.Serialize(results));
                    context.Response.End();
                }
            }
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET use a new handler instance for each request.
                return false;
            }
        }
    }
}
