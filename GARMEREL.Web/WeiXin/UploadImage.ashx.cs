/*
 * Handles an image upload and answers with JSON holding error, message and url. It takes the file
 * from the imgFile field, falling back to Filedata, and makes sure the target folder exists. It
 * then hands the file to ImageHelper.UploadImage, whose return value is either a numeric error
 * code or the saved file name. Every branch ends by calling WriteResult, which serializes the
 * reply and ends the response.
 */
using System;
using System.Web;
using RM.Common.DotNetImage;
using System.IO;
using RM.Common.DotNetConfig;
using System.Collections;

namespace GARMEREL.Web.WeiXin
{
    public class UploadImage : IHttpHandler
    {
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {


            HttpPostedFile file = context.Request.Files["imgFile"];


            Hashtable hs = new Hashtable();
            // Filedata is tried only when no imgFile field was posted.
            if (file == null)
            {

                file = context.Request.Files["Filedata"];
            }
            if (file == null)
            {
                hs["error"] = 1;
                hs["message"] = LanguageHelper.GetKey("File_not") ?? "";
                WriteResult(hs, context);
            }
            else
            {
                //上传文件夹
                string Directoryurl = context.Server.MapPath("~/WeiXin/WeiXinFile/WeiXinPageImg/");
                //如果文件目录不存在
                if (!Directory.Exists(Directoryurl))
                {
                    // If the folder cannot be created, the client gets an error reply and nothing
                    // is saved.
                    try
                    {
                        Directory.CreateDirectory(Directoryurl);
                    }
                    catch (Exception)
                    {
                        hs["error"] = 1;
                        hs["message"] = LanguageHelper.GetKey("Abnormal network connection") ?? "";
                        WriteResult(hs, context);
                        return;
                    }
                }
                string msg = ImageHelper.UploadImage(file, Directoryurl, null);

                // The codes 1, 2 and 3 each map to their own message with error set to 1; any
                // other string is taken as the saved file name.
                switch (msg)
                {
                    case "1":
                        hs["error"] = 1;
                        hs["message"] = LanguageHelper.GetKey("File_not") ?? "";
                        WriteResult(hs, context);
                        return;
                    case "2": hs["error"] = 1;
                        hs["message"] = LanguageHelper.GetKey("HistoryData_Uploadfilemaxsize100") ?? "";
                        WriteResult(hs, context);
                        return;
                    case "3": hs["error"] = 1;
                        hs["message"] = LanguageHelper.GetKey("HistoryData_wjbsyxzjsgif") ?? "";
                        WriteResult(hs, context);
                        return;
                    default:
                        break;
                }
                hs["error"] = 0;
                // Authority includes any non-default port, so the URL points at the host that
                // served the request, for example host:8080 followed by the folder path and the
                // file name.
                hs["url"] = string.Format("http://{0}/WeiXin/WeiXinFile/WeiXinPageImg/{1}", context.Request.Url.Authority, msg, context.Request.Url.Port);
                hs["message"] = msg;
                WriteResult(hs, context);

            }
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler for each request.
                return false;
            }
        }
        private void WriteResult(Hashtable hs, HttpContext context)
        {
            System.Web.Script.Serialization.JavaScriptSerializer objSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            context.Response.AddHeader("Content-Type", "text/html; charset=UTF-8");
            // url stays null in error replies, because only the success path sets it.
            var ago = new { error = hs["error"], message = hs["message"], url = hs["url"] };
            context.Response.Write(objSerializer.Serialize(ago));
            // Response.End stops further output, so nothing written after WriteResult reaches the
            // client.
            context.Response.End();
        }
    }
}
