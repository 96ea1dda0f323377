/*
 * Turns table HTML posted in ExportHTML into a download that Excel opens as a spreadsheet. The
 * markup is wrapped in a UTF-8 HTML document and sent with an Excel content type and an .xls
 * attachment name.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace GARMEREL.Web.RMBase.SysWindows
{
    /// <summary>
    /// 列表导出: 页面把要导出的表格 HTML 提交过来 (ExportHTML, 文件名 TableName; ExportType 为 "not" 即表格原样),
    /// 作为 Excel 文件下载 (与 ExamExport 的导出相同的写法)
    /// </summary>
    public class WindowsExport : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            string html = context.Request["ExportHTML"] ?? "";
            string tableName = string.IsNullOrEmpty(context.Request["TableName"]) ? "export" : context.Request["TableName"];
            context.Response.ContentEncoding = System.Text.Encoding.UTF8;
            context.Response.ContentType = "application/ms-excel";
            // The name is URL-encoded in UTF-8 so non-ASCII names survive in the header. With no
            // TableName the file is export.xls.
            context.Response.AppendHeader("content-disposition", "attachment;filename=" + HttpUtility.UrlEncode(tableName, System.Text.Encoding.UTF8) + ".xls");
            context.Response.Write("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            // An mso-number-format of "@" makes Excel treat every cell as text, so long numbers
            // and leading zeros stay as typed.
            context.Response.Write(@"<style>td{mso-number-format:""\@"";}</style>");
            context.Response.Write("</head><body>");
            context.Response.Write(html);
            context.Response.Write("</body></html>");
            context.Response.End();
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
