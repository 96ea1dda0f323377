/*
 * Accepts a face image either as an uploaded file field "Filedata" or as the raw request body from
 * a camera capture, and stores it under ~/Resources/Face/. It then runs face detection on the
 * stored file and writes the detected faces back as JSON. An empty body means no face was found.
 * Oversized uploads answer "-2" and disallowed extensions answer "-3".
 */
using System;
using System.Web;
using FaceppSDK;
using RM.Common.DotNetJson;
using System.Drawing;
using System.IO;
using System.Collections;
namespace GARMEREL.Web.Ajax
{
    public class FaceGetID : IHttpHandler
    {
        /// <summary>
        /// Detection client used by ProcessRequest for the stored image.
        /// </summary>
        public FaceService fs = new FaceService("YOUR_FACEPP_API_KEY", "YOUR_FACEPP_API_SECRET");
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";
            HttpPostedFile idCoreFile = context.Request.Files["Filedata"];
            // Path.GetFileName strips any directory part from id_core, so it only serves as a
            // file-name stem.
            string faceid = Path.GetFileName(context.Request["id_core"]);
            string Img_path = context.Server.MapPath("~/Resources/Face/");
            string Img_url = string.Empty; ;

            if (idCoreFile != null)//上传文件
            {
                string FileExtenName = "bmp,jpg,jpeg,gif";//判断文件是否合法
                string fileName = idCoreFile.FileName; //文件名
                string contentType = Path.GetExtension(idCoreFile.FileName).ToLower(); //取出后缀名
                // 3145728 bytes is 3 × 1024 × 1024, the 3 MB upload limit.
                if (idCoreFile.InputStream.Length > 3145728) //判断文件大小 3M
                {
                    context.Response.Write("-2");
                    return;
                }
                ArrayList allType = ArrayList.Adapter(FileExtenName.Split(','));
                // contentType keeps its leading dot: ".JPG" becomes ".jpg", and Substring(1) gives
                // "jpg", which is in the list. A file with no extension has length 0 and is
                // rejected.
                if (contentType.Length == 0 || Array.IndexOf(FileExtenName.Split(','), contentType.Substring(1).ToLower()) == -1)
                {
                    context.Response.Write("-3");
                    context.Response.End();
                    return;
                }
                if (!Directory.Exists(Img_path))
                {
                    Directory.CreateDirectory(Img_path);
                }
                // If a file with the uploaded name already exists, the name becomes id_core plus
                // the extension. For example, "a.jpg" exists and id_core is "u1", so the upload is
                // saved as "u1.jpg".
                if (File.Exists(Img_path + Path.GetFileName(idCoreFile.FileName)))
                {
                    fileName = faceid + contentType;
                }
                else
                    fileName = Path.GetFileName(idCoreFile.FileName);
                idCoreFile.SaveAs(Img_path + fileName);
                Img_url = Img_path + fileName;
            }
            else//拍照图片
            {
                // Camera branch: the request body is read as a bitmap and saved as
                // "<id_core>.jpg".
                Bitmap bmp = new Bitmap(context.Request.InputStream);
                string file = faceid + ".jpg";
                Img_url = Img_path + file;
                bmp.Save(Img_url);
            }
            // Both branches leave Img_url as a local file path, and detection runs on that file.
            DetectResult result = fs.Detection_DetectImg(Img_url, "", "", "");

            // The faces are serialized under the JSON name "photoface".
            if (result.face.Count > 0)
            {
                string reuslettype = JsonHelper.IListToJson(result.face, "photoface");
                context.Response.Write(reuslettype);

            }
            else
            {
                context.Response.Write("");
            }

        }
        /// <summary>
        /// False makes ASP.NET use a fresh handler instance per request, so the fs field is not
        /// shared between requests.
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
