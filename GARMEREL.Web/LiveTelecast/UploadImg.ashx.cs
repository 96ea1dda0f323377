/*
 * Saves an image posted in the uploadImg form field under ~/LiveTelecast/UserImg/ and writes a
 * short status text back. The folder is created first when it is missing, and if that fails the
 * handler answers 4 and stops. Otherwise whatever ImageHelper.UploadImage returns is written back
 * unchanged, so the client reads its codes directly.
 */
using System.Web;
using RM.Common.DotNetImage;
using RM.Common.DotNetFile;

namespace GARMEREL.Web.LiveTelecast
{
    public class UploadImg : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            HttpPostedFile file = context.Request.Files["uploadImg"];
            //如果目录不存在就创建目录
            string path = context.Server.MapPath("~/LiveTelecast/UserImg/");
            if (!DirFileHelper.IsExistDirectory(path))
            {
                try
                {
                    DirFileHelper.CreateDir(path);
                }
                catch (System.Exception)
                {
                    //目录创建失败
                    context.Response.Write("4");
                    // End stops processing here, so no upload is attempted without a folder.
                    context.Response.End();
                    return;
                }
            }
            string result = RM.Common.DotNetImage.ImageHelper.UploadImage(file, path, null);
            if (result == "1" || result == "2" || result == "3")
            {
                context.Response.Write(result);
                context.Response.End();
            }
            else
            {
                context.Response.Write(result);
                context.Response.End();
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
