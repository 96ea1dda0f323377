/*
 * Saves the posted "math" form value as a small HTML page and replies in plain text. The page
 * wraps the HTML-encoded value in a mathquill-rendered span and links the mathquill stylesheet. It
 * is written under ~/Resources/math/. The reply is the generated file name, or a short Chinese
 * error message on failure or when the parameter is missing.
 */
using System;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using System.Text;
using System.IO;
using RM.Common.DotNetJson;
using System.Data.SqlClient;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.TrainingTest.gs
{
    public class Mathtohtml : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            if (context.Request.Form["math"] != null)
            {
                // The name uses the current time down to ten-thousandths of a second, in the form
                // math_yyyyMMddHHmmssffff.html.
                string fileName = "math_" + System.DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".html";
                string str = "<html><head><link href=\"../../Training/TrainingTest/gs/mathquill-0.9.1/mathquill.css\" rel=\"stylesheet\" type=\"text/css\" /></head><body><p><span class=\"mathquill-rendered-math\" style=\"font-size:20px;\">" + HttpUtility.HtmlEncode(context.Request.Form["math"].ToString()) + "</span></p></body></html>";

                string folderName = context.Server.MapPath("~/Resources/math/");
                // The folder is created on first use. If that fails, an error message is written
                // and no file is attempted.
                if (!System.IO.Directory.Exists(folderName))
                {
                    try { System.IO.Directory.CreateDirectory(folderName); }
                    catch (Exception) { context.Response.Write("创建文件夹失败"); return; }
                }
                // A negative return from CreateTxtFile is treated as failure. Otherwise only the
                // bare file name is sent back.
                if (RM.Common.DotNetFile.DirFileHelper.CreateTxtFile(str, folderName + fileName, System.Text.Encoding.UTF8, false) < 0)
                {
                    context.Response.Write("创建文件失败");
                }
                else
                {
                    context.Response.Write(fileName);
                }
            }
            else
            {
                // A request without a math form field gets the parameter-error message.
                context.Response.Write("参数错误");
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
