/*
 * Handles an upload posted from a form whose field names come from the request. It checks the
 * image, saves it under /Resources/Img/ with a name built from the current time, and writes a
 * cropped 200x200-style thumbnail and a 600x600 copy next to it. It then stores one photo row for
 * each copy, both under the posted key, and puts the small image's path in the session. The reply
 * is a single digit: 1 when both rows are added, 2 when there is no file or an insert fails, 3
 * when the image is rejected, and 4 when the folder cannot be created.
 */
using System;
using System.Web;
using RM.Common.DotNetFile;
using RM.Common.DotNetUI;
using System.IO;
using CalroTra.Models;
using CalroTra.Dal;
using System.Web.SessionState;
using RM.Common.DotNetCode;
using RM.Common.DotNetImage;

namespace GARMEREL.Web.Mall.AppendShop
{
    /// <summary>
    /// AddAppendPhoto 的摘要说明
    /// </summary>
    public class AddAppendPhoto : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            string KeyID = context.Request.Form["Key"];
            string Loadcontrol = context.Request.Form["Loadcontrol"];
            string photow = context.Request.Form["photow"];
            string photoh = context.Request.Form["photoh"];
            // The posted "Loadcontrol" value names which uploaded file field to read, so the
            // client chooses the field name.
            HttpPostedFile httpfile = System.Web.HttpContext.Current.Request.Files[Loadcontrol];
            string mimeType = "";
            string PhotoID = "";
            ImgOperate imgOperate = new ImgOperate();
            if (httpfile != null)
            {
                //获取文件大小
                int length = httpfile.ContentLength;
                //获取文件格式

                if (imgOperate.Verifyimg(httpfile) == "ok")
                {
                    //获取文件后缀
                    string filename = httpfile.FileName;
                    // The extension keeps its leading dot, so "a.b.png" gives ".png". A name with
                    // no dot makes LastIndexOf return -1, and Substring then throws.
                    int lastpoint = filename.LastIndexOf(".");
                    mimeType = filename.Substring(lastpoint).ToString();
                    // Each date and time part is appended without zero padding, so the ID's length
                    // changes with the time. For example, minute 5 adds "5" and minute 45 adds
                    // "45".
                    PhotoID = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();

                    string FilePath = HttpContext.Current.Server.MapPath("/Resources/Img/");
                    if (!Directory.Exists(FilePath))
                    {
                        try
                        {
                            Directory.CreateDirectory(FilePath);
                        }
                        catch (Exception)
                        {

                            // Response.End ends the request here, so no file is saved and no row
                            // is written.
                            context.Response.Write("4");
                            context.Response.End();

                        }
                    }
                    string uploadpath = FilePath + PhotoID + mimeType;

                    httpfile.SaveAs(uploadpath);

                    // The default applies only when the width is empty, and then it sets both
                    // sides to 200.
                    if (string.IsNullOrEmpty(photow))
                    {
                        photow = "200";
                        photoh = "200";
                    }
                    // The file name keeps the "200x200_" prefix even when another width and height
                    // were posted.
                    string ToPath = HttpContext.Current.Server.MapPath("/Resources/Img/200x200_" + PhotoID + mimeType);
                    //实现缩放,小于指定的值
                    ImgOperate.MakeThumbnail(uploadpath, ToPath, Convert.ToInt32(photow), Convert.ToInt32(photoh), "Cut", 0);
                    //大图
                    string ToPath600 = HttpContext.Current.Server.MapPath("/Resources/Img/600x600_" + PhotoID + mimeType);
                    // The large copy always uses 600x600 and shares the original's ID and
                    // extension, with a different prefix.
                    ImgOperate.MakeThumbnail(uploadpath, ToPath600, 600, 600, "Cut", 0);


                }
                else
                {
                    // Response.End stops the request, so the database step below is skipped for
                    // rejected images.
                    context.Response.Write("3");
                    context.Response.End();
                }
                //数据库
                Base_AppendPhoto photoModel = new Base_AppendPhoto();
                photoModel.AppendPhoto_ID = PhotoID;
                photoModel.AppendPhoto_Key = KeyID;
                photoModel.AppendPhoto_Path = "/Resources/Img/200x200_" + PhotoID + mimeType;
                photoModel.AppendPhoto_Sort = 0;
                photoModel.AppendPhoto_ObjID = "";
                photoModel.AppendPhot_CreateDate = DateTime.Now;
                // The session value is set before the inserts run, so it holds the new path even
                // when an insert then fails.
                context.Session["picture"] = "/Resources/Img/200x200_" + PhotoID + mimeType;
                Base_AppendPhoto photoModel600 = new Base_AppendPhoto();
                // The "_600" suffix keeps this row's ID apart from the thumbnail row, while both
                // rows share the same key.
                photoModel600.AppendPhoto_ID = PhotoID + "_600";
                photoModel600.AppendPhoto_Key = KeyID;
                photoModel600.AppendPhoto_Path = "/Resources/Img/600x600_" + PhotoID + mimeType;
                photoModel600.AppendPhoto_Sort = 0;
                photoModel600.AppendPhoto_ObjID = "";
                photoModel600.AppendPhot_CreateDate = DateTime.Now;

                ADOBase_AppendPhoto photoDal = new ADOBase_AppendPhoto();

                

                // && evaluates left to right, so the large row is added only when the thumbnail
                // row was added. A failure on the first insert leaves neither row, but a failure
                // on the second leaves the thumbnail row in place.
                if (photoDal.Add(photoModel) > 0 && photoDal.Add(photoModel600) > 0)
                {
                    context.Response.Write("1");
                    context.Response.End();
                }
                else
                {
                    context.Response.Write("2");
                    context.Response.End();
                }

            }
            else
            {

                context.Response.Write("2");
                context.Response.End();
            }

        }


        /// <summary>
        /// Returning false means ASP.NET creates a new handler for each request.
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
