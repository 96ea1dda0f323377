/*
 * Answers a script call with a bare text body: when the action parameter is "eunum" it passes the
 * key and epk parameters to ADOTKS_Result.GetResultCountByExamPlan and writes back the count. With
 * no action parameter it writes -1, and any other action value gives an empty body.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.ExamCompet
{
    public class GetExamUser : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request["action"] != null)
            {
                if (context.Request["action"] == "eunum")
                {
                    string key = context.Request["key"];
                    string epk = context.Request["epk"];
                    int rowcount = new ADOTKS_Result().GetResultCountByExamPlan(key, epk);
                    context.Response.Write(rowcount);
                }
            }
            else
            {
                context.Response.Write("-1");
            }
            context.Response.End(); 
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request instead of reusing
        /// this one.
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
