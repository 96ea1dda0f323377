/*
 * Sends Resources/UserExcel.xls as an Excel download named UserExcel.xls. The attachment header
 * makes browsers save the file rather than display it, and TransmitFile writes it to the response
 * without buffering it in memory.
 */
using System.Web;
using System.Web.Services;

namespace GARMEREL.Web.Training.UserStudents
{
    /// <summary>
    /// DownExcel 的摘要说明
    /// </summary>
    public class DownExcel : IHttpHandler 
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "application/vnd.ms-excel";
            context.Response.AddHeader("Content-Disposition", "attachment;filename=UserExcel.xls");
            string path = System.Web.HttpContext.Current.Server.MapPath("/Resources/UserExcel.xls");
            context.Response.TransmitFile(path);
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
