/*
 * Serves the fixed workbook /Resources/CardReader/PeopleScore.xls as an Excel download named
 * PeopleScore.xls. The attachment disposition makes the browser save the file instead of showing
 * it, and TransmitFile streams the file into the response.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.Services;

namespace GARMEREL.Web.Training.Campaign
{
    /// <summary>
    /// DownPeopleScoreExcel 下载人员成绩Excel文件
    /// </summary>
    public class DownPeopleScoreExcel : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "application/vnd.ms-excel";
            //输出文档属性
            context.Response.AddHeader("Content-Disposition", "attachment;filename=PeopleScore.xls");   //导出的文件名
            //输出文件
            string filepath = context.Server.MapPath("/Resources/CardReader/PeopleScore.xls");        //服务器文件路径
            context.Response.TransmitFile(filepath); //将参数传入的文件路径说对应的文件写入响应流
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
