/*
 * Accepts a file posted as Filedata, stores it under a new GUID name in a Resources/SharesFiles
 * folder below the requested folder, then tries to make a SWF preview next to the stored file.
 * When an rid value is posted, that id is used to look up both a live telecast record and a
 * courseware record. A missing courseware record is created from the telecast name and the session
 * user, and a share record pointing to the stored file is then added. The plain-text reply is
 * whatever OfficeToSwf returned (the preview path or one of its messages), or an upload-failed
 * message if any step threw.
 */
using System;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetFile;
using System.IO;
namespace GARMEREL.Web.Live
{
    /// <summary>
    /// Session access is needed because the courseware and share records take the user id and name
    /// from RequestSession.
    /// </summary>
    public class FileHandler : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // A request without a Filedata part leaves file null, and its first use inside the try
            // turns that into the upload-failed reply.
            HttpPostedFile file = context.Request.Files["Filedata"];
            string csid = context.Request["rid"];
            string outurl = "";
            string url = "";
            try
            {
                // The extension keeps its leading dot, for example ".docx", and is reused for the
                // saved name, the share record's file name and the block-list check.
                string fileextes = System.IO.Path.GetExtension(file.FileName);
                string folder = context.Request["folder"];
                // Upload is refused before anything is written when the folder value contains ".."
                // or the extension is on the block list; the thrown message reaches the reply
                // through the catch below.
                if ((folder != null && folder.Contains("..")) || IsBlockedExtension(fileextes))
                {
                    throw new ApplicationException("不允许上传该文件");
                }
                string newguid = Guid.NewGuid().ToString();
                // A fresh GUID name stops uploads with the same original name from overwriting
                // each other, so report.docx is stored as <guid>.docx.
                string savename = newguid + fileextes;
                //在这里上传附件保存成原文件大小
                saveFile(file, context.Request.MapPath("~" + context.Request["folder"] + "/Resources/SharesFiles/"), savename);
                // The stored virtual path lacks the "~", which is the form OfficeToSwf maps and
                // the share record keeps, e.g. /x/Resources/SharesFiles/<guid>.pdf for folder /x.
                url = context.Request["folder"] + "/Resources/SharesFiles/" + savename;
                //再将原文件转为swf预览文件
                outurl = OfficeToSwf(url);
                // Without rid only the file and its preview are produced and no database record is
                // touched.
                if (csid != null)
                {
                    // The telecast is read only to name a new courseware record, which uses the
                    // same key csid.
                    PRINOVIO_LiveTelecast Live = new ADOTKS_LiveTelecast().GetByKey(csid);
                    ADOTKS_Courseware cw = new ADOTKS_Courseware();
                    PRINOVIO_Courseware Courseware = cw.GetByKey(csid);
                    // Only the first upload for a given rid creates the courseware record; later
                    // uploads reuse it and just add another share.
                    if (Courseware == null)
                    {
                        Courseware = new PRINOVIO_Courseware();
                        Courseware.Courseware_CsName = Live.LiveTelecast_Name + "(录播)";
                        Courseware.Courseware_CsID = csid;
                        Courseware.Courseware_CsUploadDate = DateTime.Now;
                        Courseware.Courseware_CsTeacherId = RequestSession.GetSessionUser().UserId.ToString();
                        Courseware.Courseware_CsTeacher = RequestSession.GetSessionUser().UserName.ToString();
                        Courseware.Courseware_CsPySimple = new PinyinHelper().mkPinyinString(Courseware.Courseware_CsName);
                        Courseware.Courseware_CsLastUpdateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        Courseware.DeleteMark = 1;
                        Courseware.Courseware_Pattern = "文档模式";
                        int a = cw.Add(Courseware);
                    }
                    PRINOVIO_Shares shares = new PRINOVIO_Shares();
                    // Every upload adds its own share record with a new id, download count 0 and
                    // the same csid, so several files can belong to one courseware.
                    shares.Shares_SaId = CommonHelper.GetGuid;
                    shares.DeleteMark = 1;
                    shares.Shares_SaMemberId = RequestSession.GetSessionUser().UserName.ToString();
                    shares.Shares_SaLastDatetime = DateTime.Now.ToString();
                    shares.Shares_SaDownloadCount = 0;
                    shares.Shares_SaShareDate = DateTime.Now;
                    shares.Shares_SaCsId = csid;
                    // Replace removes every occurrence of the extension text from the original
                    // name, e.g. notes.pdf gives notes.
                    shares.Shares_FileName = Path.GetFileName(file.FileName).Replace(fileextes, "");
                    // The postfix is taken from the stored path, so it matches the extension as
                    // saved, e.g. .pdf.
                    shares.Shares_FilePostfix = url.Substring(url.LastIndexOf('.'));
                    shares.Shares_FilePath = url;
                    shares.Shares_FileSize = file.ContentLength;
                    int i = new ADOTKS_Shares().Add(shares);
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, saving or the record inserts replaces the preview
                // path with this message, so a failure after the file was saved still reports
                // failure.
                outurl = "上传失败！" + ex.Message;
            }

            // The body is plain text and the status code is left unchanged, so callers must read
            // the text to tell success from failure.
            context.Response.ContentType = "text/plain";
            context.Response.Write(outurl);
        }

        /// <summary>
        /// Compared against the lower-cased extension with its dot, so entries must stay lower-case
        /// and start with a dot.
        /// </summary>
        private static readonly string[] blockedExtensions = { ".aspx", ".asp", ".asa", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".svc", ".master", ".config", ".cshtml", ".vbhtml", ".cs", ".vb", ".dll", ".exe", ".bat", ".cmd", ".php", ".jsp", ".cer", ".cdx", ".shtml", ".shtm", ".stm", ".soap", ".rem", ".xamlx", ".htr", ".idc" };

        internal static bool IsBlockedExtension(string extension)
        {
            // Null becomes empty, whitespace and trailing dots are trimmed and case is folded, so
            // ".ASPX." and " .aspx" both become ".aspx" and are matched.
            string ext = (extension ?? "").Trim().TrimEnd('.').ToLowerInvariant();
            return Array.IndexOf(blockedExtensions, ext) >= 0;
        }

        //2、网站文件保存函数
        private void saveFile(HttpPostedFile postedFile, string phyPath, string saveName)
        {
            //保存文件
            if (!Directory.Exists(phyPath))
            {
                // CreateDirectory also creates any missing parent folders of the target path.
                Directory.CreateDirectory(phyPath);
            }
            try
            {
                // The file is written first and only then passed to Verifedimg, so an exception
                // from that call arrives after the file is already on disk.
                postedFile.SaveAs(phyPath + saveName);
                RM.Common.DotNetImage.ImgOperate imgpro = new RM.Common.DotNetImage.ImgOperate();
                imgpro.Verifedimg(phyPath + saveName);
            }
            catch (Exception ex)
            {
                // Rewrapping keeps only the message text, which is what ProcessRequest appends to
                // its failure reply.
                throw new ApplicationException(ex.Message);
            }
        }
        //office文档转换成swf文件
        public string OfficeToSwf(string yuanming)
        {
            // Paths containing http: are treated as remote and are not converted.
            if (yuanming.IndexOf("http:") < 0)
            {
                //支持word,excel,ppt,pdf文档转换成swf
                //原始路径是/Upload/aaaa.xls
                string filepath = System.Web.HttpContext.Current.Server.MapPath(yuanming);
                if (DirFileHelper.IsExistFile(filepath))//判断原文件是否存在
                {
                    // The preview path swaps everything after the last dot for .swf, e.g.
                    // /Upload/aaaa.xls becomes /Upload/aaaa.swf.
                    string newmulu = yuanming.Substring(0, yuanming.LastIndexOf(".")) + ".swf";
                    string newpath = System.Web.HttpContext.Current.Server.MapPath(newmulu);

                    if (DirFileHelper.IsExistFile(newpath))
                    {
                        //如果已经生成了SWF路径，就直接返回SWF路径
                        return newmulu;
                    }
                    else
                    {
                        try
                        {
                            // Office files go through an intermediate PDF beside the preview,
                            // whose path is the mapped preview path with .swf replaced by .pdf; a
                            // .pdf source is converted directly.
                            GARMEREL.Web.Training.Courseware.Office.Office2pdf convert = new Training.Courseware.Office.Office2pdf();
                            string extension = Path.GetExtension(filepath).ToLower();
                            if (extension == ".doc" || extension == ".docx")
                            {
                                convert.DOCConvertToPDF(filepath, newpath.Replace(".swf", ".pdf"), 1);
                                convert.PDFConvertToSWF(newpath.Replace(".swf", ".pdf"), newpath, 1);
                            }
                            else if (extension == ".ppt" || extension == ".pptx")
                            {
                                convert.PPTConvertToPDF(filepath, newpath.Replace(".swf", ".pdf"), 1);
                                convert.PDFConvertToSWF(newpath.Replace(".swf", ".pdf"), newpath, 1);
                            }
                            else if (extension == ".xls" || extension == ".xlsx")
                            {
                                convert.XLSConvertToPDF(filepath, newpath.Replace(".swf", ".pdf"), 1);
                                convert.PDFConvertToSWF(newpath.Replace(".swf", ".pdf"), newpath, 1);
                            }
                            else if (extension == ".pdf")
                            {
                                convert.PDFConvertToSWF(filepath, newpath, 1);

                            }
                            // Extensions outside these four families run no conversion, yet the
                            // preview path is still returned.
                            bool flag = true;
                            if (flag)
                            {
                                return newmulu;
                            }
                            else
                            {
                                return "生成预览文件失败！";
                            }
                        }
                        catch (Exception ex)
                        {

                            // Concatenating ex appends its full ToString text, including the stack
                            // trace, to the returned message.
                            return "预览文件生成失败！" + ex;
                        }
                    }
                }
                else
                {
                    return "找不到指定文件！";
                }
            }
            else
            {
                return "暂不支持远程文件预览";
            }
        }


        /// <summary>
        /// false tells ASP.NET not to reuse this instance, so each request gets a new handler.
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
