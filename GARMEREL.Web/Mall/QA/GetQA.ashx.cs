/*
 * Serves a paged question-and-answer list as JSON with a total count, taking paging, sort field,
 * sort direction and a filter string from the request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using CalroTra.Dal;
using CalroTra.Models;


namespace GARMEREL.Web.Mall.QA
{
    /// <summary>
    /// GetQA 的摘要说明
    /// </summary>
    public class GetQA : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            // Convert.ToInt32 turns a missing parameter into 0 but throws on non-numeric text.
            int pageIndex = Convert.ToInt32(context.Request["PageIndex"]);
            int pageSize = Convert.ToInt32(context.Request["PageSize"]);
            string jclx = context.Request["orderfile"];
            string ordertype = context.Request["ordertype"];
            int count = 0;
            string sqlwhere = context.Request["sqlwhere"];
            // A filter that fails this check ends the request with status 400 before any query
            // runs.
            if (!RM.Common.DotNetData.StringStatic.IsPlainWhere(sqlwhere))
            {
                context.Response.StatusCode = 400;
                return;
            }

            // GetAll sets count through the ref parameter, and that value is sent back as
            // totalCount.
            IList<PRINOVIO_QA> qalist = new ADOTKS_QA().GetAll(sqlwhere, jclx, ordertype, pageIndex, pageSize, ref count);

            if (qalist != null)
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                // The list is serialized on its own first, so clients receive qalist as a JSON
                // string that needs a second parse.
                string list = jss.Serialize(qalist);
                var cs = new
                {
                    totalCount = count,
                    qalist = list
                };
                context.Response.Write(jss.Serialize(cs));
            }
            else
            {
                // When GetAll returns null, the reply is the plain text "1" instead of JSON.
                context.Response.Write("1");
            }
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                // Returning false keeps ASP.NET from reusing one handler instance across requests.
                return false;
            }
        }
    }
}
