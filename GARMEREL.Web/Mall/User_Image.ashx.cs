/*
 * Serves a JPEG picture for the resource folder named by id. It uses the cover fengmian.jpg in
 * /Resources/{id}/Img/ when that file exists. Otherwise it cuts a thumbnail from the first file in
 * that folder whose extension starts with "jpg", writes it into the folder's Video directory and
 * sends it. When there is no id, the id is rejected, the folder is missing or no file matches, a
 * default avatar image is sent instead. GetImage does every write: it re-encodes the chosen file
 * as JPEG in memory and sends the bytes.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetRedis;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetFile;
using RM.Common.DotNetImage;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Json;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// User_Image 的摘要说明
    /// </summary>
    public class User_Image : IHttpHandler
    {
        //声明API类对象
        private RM.Common.DotNetRedis.HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();
        public void ProcessRequest(HttpContext context)
        {
            bool IsImg = false;
            string JsonPicPath = "";
            string PicPath = "";
            if (context.Request.QueryString["id"] != null)
            {
                string id = context.Request.QueryString["id"].ToString();
                // An id is used only when it is non-empty and contains neither "..", "/" nor "\".
                // Any other id goes straight to the default image.
                if (id != "" && !id.Contains("..") && id.IndexOfAny(new char[] { '/', '\\' }) < 0)
                {
                    string Distributed = ConfigHelper.GetAppSettings("DistributedUrl");
                    JsonPicPath = "/Resources/" + id + "/Img/";
                    PicPath = System.Web.HttpContext.Current.Server.MapPath(JsonPicPath);
                    if (DirFileHelper.IsExistDirectory(PicPath))
                    {
                        string coursewarePic = "";//课程视频首图
                        int width = 400;
                        int height = 300;
                        // w and h are read only when w is present, and the default size is
                        // 400x300. For example, w=200&h=150 gives the suffix "_200x150" and the
                        // thumbnail fengmian_200x150.jpg, so each size gets its own file; without
                        // w the file is fengmian.jpg.
                        if (context.Request["w"] != null)
                        {
                            width = Convert.ToInt16(context.Request.QueryString["w"]);
                            height = Convert.ToInt16(context.Request.QueryString["h"]);
                            coursewarePic = "_" + width + "x" + height;
                        }
                        // The Img cover is sent at its own size, and w and h have no effect on it.
                        if (DirFileHelper.IsExistFile(PicPath + "fengmian.jpg"))
                        {
                            IsImg = true;
                            GetImage(PicPath + "fengmian.jpg", context);
                        }
                        else
                        {
                            string[] ImgUrl = DirFileHelper.GetFileNames(PicPath);//获取文件夹下文件名  
                     
                            for (int i = 0; i < ImgUrl.Length; i++)
                            {

                                // The extension is the text after the last dot, compared ordinally
                                // and case-sensitively: "a.jpg" matches, while "a.JPG" and
                                // "a.jpeg" do not. Only the first match in GetFileNames order is
                                // used.
                                if (ImgUrl[i].Substring(ImgUrl[i].LastIndexOf(".") + 1).StartsWith("jpg", StringComparison.Ordinal))
                                {
                                    IsImg = true;
                                    string savepath = System.Web.HttpContext.Current.Server.MapPath("/Resources/" + id + "/Video/fengmian" + coursewarePic + ".jpg");

                                    // The thumbnail is made on every request that reaches this
                                    // branch, before it is sent.
                                    ImgOperate.MakeThumbnail(ImgUrl[i], savepath, width, height, "Cut", 0);
                                    GetImage(savepath, context);
                                    break;
                                }


                            }
                        }

                    }

                }
            }
            else
            {

            }
            // Every path that did not send an image ends here with the default avatar.
            if (IsImg == false)
            {
                JsonPicPath = "/Template/default/Images/23_avatar_middle.jpg";
                PicPath = System.Web.HttpContext.Current.Server.MapPath(JsonPicPath);
                GetImage(PicPath, context);
            }
        }

        /// <summary>
        /// 接收参数 文件流 response 
        /// </summary>
        /// <param name="path"></param>
        /// <param name="context"></param>
        public void GetImage(string path, HttpContext context)
        {
            // Image.FromFile keeps the file open until Dispose, which is why the finally block
            // disposes it. Because of the re-encoding, any source format goes out as JPEG bytes.
            System.Drawing.Image img = System.Drawing.Image.FromFile(path);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            try
            {
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                context.Response.ContentType = "image/Jpeg";
                context.Response.BinaryWrite(ms.ToArray());
            }
            finally
            {
                img.Dispose();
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
