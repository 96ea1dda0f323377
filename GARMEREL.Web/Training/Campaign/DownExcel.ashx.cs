/*
 * Sends the campaign people import template, /Resources/PeopleExcel.xls, as an Excel download.
 */
using System.Web;

namespace GARMEREL.Web.Training.Campaign
{
    /// <summary>
    /// 下载活动人员导入模板
    /// </summary>
    public class DownExcel : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "application/vnd.ms-excel";
            // The attachment disposition makes the browser save the file as PeopleExcel.xls rather
            // than show it, and TransmitFile streams it without buffering it in memory.
            context.Response.AddHeader("Content-Disposition", "attachment;filename=PeopleExcel.xls");
            string filePath = System.Web.HttpContext.Current.Server.MapPath("/Resources/PeopleExcel.xls");
            context.Response.TransmitFile(filePath);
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
