/*
 * Takes a face image from either of two sources: an uploaded "Filedata" file, or, when no file is
 * posted, a bitmap read from the raw request body. The image is saved under ~/Resources/Face/ and
 * passed to FaceService detection, using the key and secret from app settings. The reply is the
 * detected faces as JSON under "photoface", an empty string when none are found, "-2" for uploads
 * over 3 MB, or "-3" for other extensions.
 */
using System;
using System.Collections;
using System.Web;
using System.IO;
using System.Collections;
using RM.Common.DotNetConfig;
using System.Drawing;
using System.Drawing.Imaging;
using RM.Common.DotNetJson;
using FaceppSDK;

namespace WebApplication1
{
    public class GetFaceID : IHttpHandler
    {
        /// <summary>
        /// Created with each handler instance; since IsReusable is false, that means once per
        /// request.
        /// </summary>
        public FaceService fs = new FaceService(ConfigHelper.GetAppSettings("FACE_Key"), ConfigHelper.GetAppSettings("FACE_Secret"));
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            
            
            //检测文件类型----------------------图片上传-----------------------------------
            HttpPostedFile upfile = context.Request.Files["Filedata"];
            // Path.GetFileName keeps only the last path segment of "id_core", so "a/b" becomes
            // "b"; it names files on a name clash and for snapshots.
            string id_core = Path.GetFileName(context.Request["id_core"]);//设置图片保存的文件名
            string uppath = context.Server.MapPath("~/Resources/Face/");
            string saveFilePath = string.Empty;
            if (null != upfile)
            {
                //文件允类型
                string type_allows = "bmp,jpg,jpeg,gif";
                string save_file_name = upfile.FileName;
                string post_file_name = Path.GetExtension(upfile.FileName).ToLower();
                //检测文件大小
                if (upfile.InputStream.Length > (3 * 1024 * 1024))
                {
                    // Reached when the stream is longer than 3 * 1024 * 1024 = 3,145,728 bytes.
                    context.Response.Write("-2");
                    return;
                }


                ArrayList file_type_allow = ArrayList.Adapter(type_allows.Split(','));
                // Substring(1) drops the leading dot, so ".JPG" becomes "jpg" and passes.
                if (Array.IndexOf(type_allows.Split(','), post_file_name.Substring(1).ToLower()) == -1)
                {
                    context.Response.Write("-3");
                    context.Response.End();
                    return;
                }
                if (!Directory.Exists(uppath))
                {
                    Directory.CreateDirectory(uppath);
                }
                // Keeps the uploaded name unless a file with that name exists; then it uses
                // id_core plus the extension, e.g. "b.jpg".
                if (File.Exists(uppath + Path.GetFileName(upfile.FileName)))
                {
                    save_file_name = id_core + post_file_name;
                }
                else
                    save_file_name = Path.GetFileName(upfile.FileName);

                upfile.SaveAs(uppath + save_file_name);
                saveFilePath = uppath + save_file_name;
            }
            else//----------------------------抓怕上传-----------------------------------
            {
                //读取图片流
                Bitmap pic = new Bitmap(context.Request.InputStream);
                //设置图片保存的文件名
                string fileName = id_core + ".jpg";
                // Snapshots are always named id_core + ".jpg".
                saveFilePath =uppath + fileName;
                pic.Save(saveFilePath);
            }
      

            //分析上传文件中的人脸----------------------图片-----------------------------------
            DetectResult ret = fs.Detection_DetectImg(saveFilePath);

            // Faces are serialized only when detection returns at least one.
            if (ret.face.Count > 0)
            {
                string json = JsonHelper.IListToJson<Face>(ret.face, "photoface");
                context.Response.Write("" + json + "");
            }
            else
            {
                context.Response.Write("");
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
