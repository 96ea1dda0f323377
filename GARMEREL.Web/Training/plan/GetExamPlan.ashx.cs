/*
 * Returns an HTML table fragment listing the exam plans that GetExamPlanByName finds for the key
 * query value. Each cell's onclick calls the client-side SelectedExam with the plan id and name,
 * and the visible text is the HTML-encoded name. A null table writes an empty body. A request
 * without key writes nothing at all.
 */
using System.Web;
using System.Linq;
using RM.Common.DotNetJson;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data;
using System.Text;

namespace GARMEREL.Web.Training.plan
{
    /// <summary>
    /// 按名称获取考试计划列表
    /// </summary>
    public class GetExamPlan : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.QueryString["key"] != null)
            {
                ADOTKS_ExamPlan dal = new ADOTKS_ExamPlan();
                DataTable dt = null;
                context.Response.ContentType = "text/plain";
                string str = context.Request.QueryString["key"].ToString();
                dt = dal.GetExamPlanByName(str);
                if (dt != null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("<table class=\"grid\">");
                    foreach (DataRow dr in dt.Rows) 
                    {
                        // Each value is first JavaScript-string-encoded for its place inside the
                        // quoted SelectedExam arguments. It is then attribute-encoded because that
                        // script sits inside the onclick attribute. The displayed text needs only
                        // HTML encoding.
                        sb.Append("<tr><td onclick=\"SelectedExam('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["Examination_EpId"].ToString())) + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["Examination_Name"].ToString())) + "')\">" + HttpUtility.HtmlEncode(dr["Examination_Name"].ToString()) + "</td></tr>");
                    }
                    sb.Append("</table>");
                    context.Response.Write(sb);
                }
                else
                {
                    context.Response.Write("");
                }
            }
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
