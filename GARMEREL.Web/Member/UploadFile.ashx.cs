/*
 * Receives one uploaded file from the form field "fillName", stores it under
 * ~/Resources/SharesFiles/ with a generated name, and answers with a short plain-text result.
 * ProcessRequest chooses the reply, and saveFile writes the file and passes it to
 * ImgOperate.Verifedimg. Any exception from either method ends in the reply "error".
 */
using System;
using System.Web;
using System.IO;
using RM.Common.DotNetImage;

namespace GARMEREL.Web.Member
{
    public class UploadFile : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {


            string json = "";
            try
            {
                HttpPostedFile fl = context.Request.Files["fillName"];
                // The extension includes its dot, for example ".pdf".
                string fileType = fl == null ? "" : System.IO.Path.GetExtension(fl.FileName);
                string ftime = DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                // The name is a 14-digit timestamp, then a 32-character hex GUID, then the
                // original extension.
                string FileName = ftime + Guid.NewGuid().ToString("N") + fileType;
                //上传大小
                const int flMaxLen = 100000000; //上传限制最大大小
                if (fl == null)
                {
                    json = "1";//"请上传文件！";
                }
                else if (fl.InputStream == null || fl.InputStream.Length > flMaxLen)
                {
                    json = "2";
                }
                else
                {
                    saveFile(fl, context.Request.MapPath("~/Resources/" + "SharesFiles/"), FileName);

                    string ff = "/Resources/" + "SharesFiles/" + FileName;
                    // Replace removes every occurrence of the extension text, not only the
                    // trailing one.
                    string fn = Path.GetFileName(fl.FileName).Replace(fileType, "");
                    // For example, "report.pdf" replies "/Resources/SharesFiles/<generated
                    // name>.pdf,report,.pdf".
                    json = ff + ","+fn + "," + fileType;

                }
            }
            catch (Exception)
            {
                json = "error";//获取信息错误！";
            }
            context.Response.Write(json);

        }

        private void saveFile(HttpPostedFile postedFile, string phyPath, string saveName)
        {
            // The target folder is created on first use.
            if (!Directory.Exists(phyPath))
            {
                Directory.CreateDirectory(phyPath);
            }
            try
            {
                postedFile.SaveAs(phyPath + saveName);
                ImgOperate io = new ImgOperate();
                io.Verifedimg(phyPath + saveName);

            }
            catch (Exception ex)
            {
                // Only the message is carried over, and ProcessRequest turns it into "error".
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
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
