/*
 * Receives one uploaded file in the Filedata field and checks its size and extension. It then
 * stores the file under ~/Resources/SharesFiles with a timestamp name, and either records it as a
 * share for a courseware item or returns its URL. The reply is a bare code or string: -2 too
 * large, -3 extension not allowed, -1 database insert failed, 1 share recorded, or the relative
 * URL when no course key is given. The uploader comes from the uN parameter, falling back to the
 * session user, which is why the handler requires session state.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetImage;
using RM.Common.DotNetUI;
using System.IO;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using CalroTra.Models;
using System.Web.Security;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// UpLoadShares 的摘要说明
    /// </summary>
    public class UpLoadShares : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            int filecount = context.Request.Files.Count;//文件总数控制 
            HttpPostedFile file = context.Request.Files["Filedata"];
            if (file != null)//如果文件不为空
            {
                // courseId (the key parameter) decides the final branch: a non-empty value records
                // a share row, and an empty one just returns the file URL.
                string courseId = context.Request["key"];
                string filepath = context.Server.MapPath("~/Resources/SharesFiles/");//文件上传路径
                string loginName = context.Request["uN"];

                // When uN is empty and there is no session user, loginName stays as received and
                // is stored as the uploader unchanged.
                if (string.IsNullOrEmpty(loginName) && RequestSession.GetSessionUser() != null)
                    loginName = string.Concat(RequestSession.GetSessionUser().UserName);//上传人


                //限制文件后缀示例             
                string _allowExtension = "bmp,jpg,jpge,gif,png,rar,zip,doc,docx,wps,avi,chm,mp3,mp4,xls,xlsx,txt,pdf,ppt,pptx";
                ArrayList list = ArrayList.Adapter(_allowExtension.Split(','));
                string _filename = file.FileName;//文件名
                string _fileExtension = Path.GetExtension(file.FileName).ToLower();//获取后缀
                string urlfilepath = string.Empty;//文件访问相对路径

                //如果上传文件不为空
                if (file != null)
                {
                    // The limit is 1048576 * 1000 * 3 = 3,145,728,000 bytes (3000 MiB); the long
                    // suffix keeps the product from overflowing int. Unlike the other rejections,
                    // -2 is written without calling Response.End.
                    if (file.InputStream.Length > 1048576L * 1000 * 3)//限制大小
                    {
                        context.Response.Write(-2);
                    }
                    else if (Array.IndexOf(_allowExtension.Split(','), _fileExtension.TrimStart('.').ToLower()) == -1)
                    {
                        context.Response.Write(-3);
                        context.Response.End();
                    }
                    else//根据扩展名字，执行操作
                    {

                        if (!Directory.Exists(filepath))//判断目录是否存在
                        {
                            //不存在即创建该目录
                            Directory.CreateDirectory(filepath);
                        }

                        #region 判断
                        // The stored name keeps only the original extension. The base name is
                        // replaced with the current time to ten-thousandths of a second
                        // (yyyyMMddHHmmss_ffff), so the client's name never reaches the disk path.
                        _filename = DateTime.Now.ToString("yyyyMMddHHmmss_ffff") + _fileExtension;

                        bool success = true;
                        // success turns false when any allowed extension occurs inside the file's
                        // extension as a substring; e.g. ".docx" contains both "doc" and "docx".
                        foreach (string item in _allowExtension.Split(','))
                        {

                            if (_fileExtension.Contains(item))
                            {
                                success = false;
                            }
                        }

                        if (success)
                        {

                            context.Response.Write(-3);

                            context.Response.End();
                        }
                        else
                        {
                            // The file is written before any database work, so a failed insert
                            // later leaves the saved file on disk.
                            file.SaveAs(filepath + _filename);//保存文件到服务器目录，过程中没有出错会当作操作正常进行
                            ImgOperate img = new ImgOperate();
                            img.Verifedimg(filepath + _filename);
                            // urlfilepath is relative to the site root and is the value stored in
                            // the share row or returned to the caller.
                            urlfilepath = string.Format("/Resources/SharesFiles/{0}", _filename);

                            //是否分享文件
                            if (courseId != null && courseId != "")
                            {
                                //实体类新增
                                PRINOVIO_Shares model = new PRINOVIO_Shares();
                                model.Shares_SaId = CommonHelper.GetGuid;//主键
                                // New rows start with DeleteMark 1 and a download count of 0. The
                                // last-modified time is stored as a string in the current
                                // culture's format, while the share date keeps a DateTime.
                                model.DeleteMark = 1;
                                model.Shares_SaMemberId = loginName;//上传人
                                model.Shares_SaLastDatetime = DateTime.Now.ToString();
                                model.Shares_SaDownloadCount = 0;//初始为0次 
                                model.Shares_SaShareDate = DateTime.Now;
                                model.Shares_SaCsId = courseId;//课件编号
                                // The display name is the client's file name up to its last dot,
                                // e.g. "notes.v2.pdf" gives "notes.v2". The passed extension check
                                // means a dot is present.
                                model.Shares_FileName = file.FileName.Substring(0,file.FileName.LastIndexOf('.'));//文件名
                                model.Shares_FilePostfix = _fileExtension;//后缀
                                model.Shares_FilePath = urlfilepath;//路径
                                // The size is the byte length of the uploaded stream, the same
                                // value used for the size limit.
                                model.Shares_FileSize = file.InputStream.Length;//文件大小
                                //添加文件到数据库
                                if (new ADOTKS_Shares().Add(model) < 1)
                                {
                                    context.Response.Write(-1);
                                    context.Response.End();
                                }
                                else
                                    context.Response.Write(1);
                            }
                            else//前台返回路径
                            {
                                context.Response.Write(urlfilepath);

                                context.Response.End();
                            }

                            #endregion
                        }
                    }
                }
            }
            else
            {
                // A missing Filedata field gets a plain message text instead of a numeric code.
                context.Response.Write("未找到上传文件或获取文件超时！");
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
