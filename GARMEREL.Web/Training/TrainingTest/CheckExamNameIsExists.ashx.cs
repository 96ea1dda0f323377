/*
 * Answers a plain-text request telling whether the exam paper name in the key parameter already
 * exists. An empty or missing key gets a fixed marker string instead of a lookup result.
 */
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// CheckExamNameIsExists 的摘要说明
    /// </summary>
    public class CheckExamNameIsExists : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            //取得请求的key值
            string examName = context.Request["key"];
            //判断key值是否为空
            if (string.IsNullOrEmpty(examName))
            {
                context.Response.Write("fasdgasdjklgsdlajgld");
                context.Response.End();
            }
            else
            {
                //查询是否存在
                ADOTKS_ExaminationPaper exam = new ADOTKS_ExaminationPaper();
                // Writes whatever CheckExamNameExists returns, as text, and ends the response.
                context.Response.Write(exam.CheckExamNameExists(examName));
                context.Response.End();
            }
        }

        public bool IsReusable
        {
            get
            {
                // Returning false means ASP.NET creates a new handler instance for each request.
                return false;
            }
        }
    }
}
