/*
 * Receives a recording upload for a live telecast and stores it under /Resources/Live/<LiveId>/
 * with the uploaded file's name, answering "OK" or a numeric code. LiveDes is DES-decrypted with
 * the LiveDesKey app setting and must equal the LiveDesText setting before any file is touched.
 * Each failure writes its code and calls Response.End, which stops the request, so every later
 * check runs only once the earlier ones pass. Codes: 7 no key, 8 mismatch, 5 bad live id, 1
 * blocked type or too large, 3 directory failed, 2 old file not deleted, 4 no file.
 */
using System;
using System.Web;

namespace GARMEREL.Web.WebService
{
    /// <summary>
    /// LiveVideo 的摘要说明
    /// </summary>
    public class LiveVideo : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            RM.Common.DotNetCode.LogHelper log = new RM.Common.DotNetCode.LogHelper("LiveUp");
            // The upload is looked up under the field name "file" first and under "Filedata" only
            // when that is absent.
            System.Web.HttpPostedFile hpf = System.Web.HttpContext.Current.Request.Files["file"];
            string liveid = context.Request["LiveId"];
            string LiveDes = context.Request["LiveDes"];
            string key = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("LiveDesKey");
            string LiveDesText = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("LiveDesText");
            log.WriteLog("开始,liveid:" + liveid + "|LiveDes:" + LiveDes);

            if (string.IsNullOrEmpty(key))
            {
                log.WriteLog("tks未配置接口key");
                context.Response.Write(7);
                context.Response.End();
            }
            LiveDes = RM.Common.DotNetEncrypt.DESEncrypt.Decrypt(LiveDes, key);

            if (LiveDesText != LiveDes)
            {
                log.WriteLog("接口配置不正确,LiveDes:" + LiveDes);
                context.Response.Write(8);
                context.Response.End();
            }
            log.WriteLog("go");
            if (hpf == null)
            {
                hpf = context.Request.Files["Filedata"];
            }
            if (hpf != null)
            {
                if (string.IsNullOrEmpty(liveid))
                {
                    log.WriteLog("未获取到直播id");
                    context.Response.Write(5);
                    context.Response.End();
                }
                // Rejecting invalid file-name characters and ".." keeps the id usable as one
                // directory name directly below /Resources/Live/.
                if (liveid.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || liveid.Contains(".."))
                {
                    log.WriteLog("直播id不正确");
                    context.Response.Write(5);
                    context.Response.End();
                }
                CalroTra.Models.PRINOVIO_LiveTelecast liveitem = (new CalroTra.Dal.ADOTKS_LiveTelecast()).GetByKey(liveid);

                string fa = System.IO.Path.GetFileName(hpf.FileName);
                log.WriteLog("获取录像名:" + fa);
                // Trailing dots and spaces are trimmed before taking the extension, so "clip.flv.
                // " yields ".flv", which is compared in lower case.
                string extension =System.IO. Path.GetExtension(fa.TrimEnd('.', ' ')).ToLower();
                if (fa.Contains(":") || GARMEREL.Web.Live.FileHandler.IsBlockedExtension(extension))
                {
                    log.WriteLog("文件类型不允许:" + fa);
                    context.Response.Write(1);
                    context.Response.End();
                }
                // The limit is 1024 * 1024 * 300 = 314,572,800 bytes; a larger file gets code 1,
                // the same answer as a blocked type.
                if (hpf.ContentLength > 1024 * 1024 * 300)
                {
                    context.Response.Write(1);
                    context.Response.End();
                }//直播信息
                string dirpath = System.Web.HttpContext.Current.Server.MapPath("/Resources/Live/" + liveid+"/");
                log.WriteLog("创建目录:" +  dirpath);
                if (!System.IO.Directory.Exists(dirpath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(dirpath);
                    }
                    catch (Exception)
                    {
                        context.Response.Write(3);
                        context.Response.End();
                    }
                }
                // MapPath was given a trailing slash, so the file name is appended directly to
                // form the full path.
                dirpath = dirpath + fa;

                log.WriteLog("路径:" + dirpath);
                // An existing file of the same name is deleted first, so a re-upload replaces the
                // earlier recording.
                if (System.IO.File.Exists(dirpath))
                {
                    try
                    {
                        System.IO.File.Delete(dirpath);
                    }
                    catch (Exception)
                    {
                        context.Response.Write(2);
                        context.Response.End();
                    }
                }
                hpf.SaveAs(dirpath);

                log.WriteLog("OK:" + dirpath);
                context.Response.Write("OK");
                context.Response.End();
            }
            else
            {
                context.Response.Write(4);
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
