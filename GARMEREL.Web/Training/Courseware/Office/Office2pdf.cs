/*
 * Converts Word, Excel and PowerPoint files to PDF, and PDF to SWF, either through a remote
 * transcoding service or locally through Office interop. Each public converter first pings the
 * host from GetCurl. On success Cloud_OfficeToPDF uploads the file, reads back a relative result
 * path and fetches it with StartDownload; otherwise an order of 0 returns false and any other
 * order uses the local export. GetCurl also sets IsEduPaas from configuration, and
 * Cloud_OfficeToPDF reads that field to choose the upload protocol, so Cloud_Server must run first
 * on the same instance. Errors caught in these methods are logged through log.
 */
using System;
using System.Text;
using System.IO;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using System.Data;
using GARMEREL.Busines;
using System.Net;
using System.Net.NetworkInformation;
using RM.DataBase;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using System.Web.Script.Serialization;
namespace GARMEREL.Web.Training.Courseware.Office
{
    public partial class Office2pdf
    {
        /// <summary>
        /// Errors caught in this class are written through this logger.
        /// </summary>
        private LogHelper log = new LogHelper("Office2Pdf+Swf");
        /// <summary>
        /// Set to true by GetCurl and never reset here, so once set it stays true for the instance
        /// and steers Cloud_OfficeToPDF.
        /// </summary>
        public bool IsEduPaas = false;
        JavaScriptSerializer jss = new JavaScriptSerializer();
        #region 云转码
        /// <summary>
        /// DOC文件转PDF
        /// </summary>
        /// <param name="sourcePath">源文件</param>
        /// <param name="targetPath">目标文件,Office转换为PDF时请传PDF路径,如果转换为SWF请传Swf路径</param>
        /// <returns></returns>
        public bool DOCConvertToPDF(string sourcePath, string targetPath, int order = 1)
        {
            // 云转码
            if (this.Cloud_Server())
            {
                // Type 1 asks the service for PDF output; PDFConvertToSWF passes 5 instead.
                return Cloud_OfficeToPDF(sourcePath, targetPath, order, 1);
            }
            else
            {
                // An order of 0 accepts only the service result: with no reachable service there
                // is no local fallback, and in Cloud_OfficeToPDF the same value switches the
                // download to the .swf result.
                if (order == 0)
                {
                    return false;
                }
                // 云转码不可用时使用Office转换 
                return Local_DOCConvertToPDF(sourcePath, targetPath);
            }
        }
        /// <summary>
        /// Excel文件转PDF
        /// </summary>
        /// <param name="sourcePath">源文件</param>
        /// <param name="targetPath">目标文件,Office转换为PDF时请传PDF路径</param>
        /// <returns></returns>
        public bool XLSConvertToPDF(string sourcePath, string targetPath, int order = 1)
        {
            // 云转码
            if (this.Cloud_Server())
            {
                // Same flow as DOCConvertToPDF, with the Excel export as the local fallback.
                return Cloud_OfficeToPDF(sourcePath, targetPath, order, 1);
            }
            else
            {
                if (order == 0)
                {
                    return false;
                }
                // 云转码不可用时使用Office转换 
                return Local_XLSConvertToPDF(sourcePath, targetPath);
            }
        }
        /// <summary>
        /// PPT文件转PDF
        /// </summary>
        /// <param name="sourcePath">源文件</param>
        /// <param name="targetPath">目标文件,Office转换为PDF时请传PDF路径</param>
        /// <returns></returns>
        public bool PPTConvertToPDF(string sourcePath, string targetPath, int order = 1)
        {
            // 云转码
            if (this.Cloud_Server())
            {
                // Same flow, with Local_PPTConvertToPDF as the local fallback.
                return Cloud_OfficeToPDF(sourcePath, targetPath, order, 1);
            }
            else
            {
                if (order == 0)
                {
                    return false;
                }
                // 云转码不可用时使用Office转换 
                return Local_PPTConvertToPDF(sourcePath, targetPath);
            }
        }

        /// <summary>
        /// DOC文件转PDF(Office2007 或者以上版本才支持)
        /// </summary>
        /// <param name="sourcePath">源文件路径</param>
        /// <param name="targetPath">目标文件路径</param>
        public bool Local_DOCConvertToPDF(string sourcePath, string targetPath)
        {
            bool result = false;
            WdExportFormat exportFormat = WdExportFormat.wdExportFormatPDF;

            // Type.Missing fills every optional COM argument, leaving it at Word's default.
            object paramMissing = Type.Missing;
            // Created before the try, so a failure to start Word throws to the caller instead of
            // returning false.
            Microsoft.Office.Interop.Word.Application wordApplication = new Microsoft.Office.Interop.Word.Application();
            Document wordDocument = null;

            try
            {
                object paramSourceDocPath = sourcePath;
                string paramExportFilePath = targetPath;

                WdExportFormat paramExportFormat = exportFormat;
                bool paramOpenAfterExport = false;
                WdExportOptimizeFor paramExportOptimizeFor = WdExportOptimizeFor.wdExportOptimizeForPrint;
                WdExportRange paramExportRange = WdExportRange.wdExportAllDocument;
                // The start and end pages are unused because the range is the whole document.
                int paramStartPage = 0;
                int paramEndPage = 0;
                WdExportItem paramExportItem = WdExportItem.wdExportDocumentContent;
                bool paramIncludeDocProps = true;
                bool paramKeepIRM = true;
                WdExportCreateBookmarks paramCreateBookmarks = WdExportCreateBookmarks.wdExportCreateWordBookmarks;
                bool paramDocStructureTags = true;
                bool paramBitmapMissingFonts = true;
                // When true, Word would export PDF/A (ISO 19005-1); false exports regular PDF.
                bool paramUseISO19005_1 = false;

                wordDocument = wordApplication.Documents.Open(ref paramSourceDocPath, ref paramMissing, ref paramMissing
                    , ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing
                    , ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing, ref paramMissing
                    , ref paramMissing);

                if (wordDocument != null)
                    wordDocument.ExportAsFixedFormat(paramExportFilePath,
                        paramExportFormat, paramOpenAfterExport,
                        paramExportOptimizeFor, paramExportRange, paramStartPage,
                        paramEndPage, paramExportItem, paramIncludeDocProps,
                        paramKeepIRM, paramCreateBookmarks, paramDocStructureTags,
                        paramBitmapMissingFonts, paramUseISO19005_1,
                        ref paramMissing);
                result = true;
            }
            catch (Exception ex)
            {
                log.WriteLog(ex.ToString());
                result = false;
            }
            finally
            {
                // The document is closed before Word quits, and both steps run after an error too,
                // so the Word instance started above is shut down.
                if (wordDocument != null)
                {
                    wordDocument.Close(ref paramMissing, ref paramMissing, ref paramMissing);
                    wordDocument = null;
                }

                if (wordApplication != null)
                {
                    wordApplication.Quit(ref paramMissing, ref paramMissing, ref paramMissing);
                    wordApplication = null;
                }
                // Collecting twice with a wait for finalizers lets the released COM wrappers be
                // finalized and then reclaimed, which frees their hold on the Office process.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }


            return result;
        }

        public bool Local_XLSConvertToPDF(string sourcePath, string targetPath)
        {
            bool result = false;
            XlFixedFormatType targetType = XlFixedFormatType.xlTypePDF;
            object missing = Type.Missing;
            Microsoft.Office.Interop.Excel.ApplicationClass application = null;
            Workbook workBook = null;

            try
            {
                // Unlike the Word path, Excel is started inside the try, so a start failure is
                // logged and returns false.
                application = new Microsoft.Office.Interop.Excel.ApplicationClass();
                object target = targetPath;
                object type = targetType;
                workBook = application.Workbooks.Open(sourcePath, missing, missing, missing, missing, missing,
                    missing, missing, missing, missing, missing, missing, missing, missing, missing);

                // Exports at standard quality, with document properties included, print areas
                // honoured and the result not opened afterwards.
                workBook.ExportAsFixedFormat(targetType, target, XlFixedFormatQuality.xlQualityStandard, true, false, missing, missing, missing, missing);

                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                log.WriteLog("EXL转PDF错误：" + ex.ToString());

            }
            finally
            {
                if (workBook != null)
                {
                    // SaveChanges is true, so the workbook is saved as it is closed.
                    workBook.Close(true, missing, missing);
                    workBook = null;
                }
                if (application != null)
                {
                    application.Quit();
                    application = null;
                }
                // Same double collection as the Word path, to release the Excel COM objects.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return result;

        }

        /// <summary>
        /// PDF文件转SWF文件
        /// </summary>
        /// <param name="sourcePath">Pdf文件路径</param>
        /// <param name="targetPath">生成的Swf文件路径</param>
        /// <returns></returns>
        public bool PDFConvertToSWF(string sourcePath, string targetPath, int order = 1)
        {
            // 云转码
            if (this.Cloud_Server())
            {
                // Type 5 asks the service for SWF output; with order 0 the result is fetched under
                // a .swf name.
                return Cloud_OfficeToPDF(sourcePath, targetPath, order, 5);
            }
            else
            {
                if (order == 0)
                {
                    return false;
                }
                return Local_DOCConvertToPDF(sourcePath, targetPath);
            }
        }

        private void onOutputLine(String OutputLine)
        {
            log.WriteLog("输出：" + OutputLine);

        }
        private void onOutputError(String ErrorLine)
        {
            log.WriteLog("错误：" + ErrorLine);
        }

        /// <summary>
        /// 获取地址
        /// </summary>
        /// <returns></returns>
        public string GetCurl()
        {
            // The default host is kept unless the IsEdupaas setting is exactly "true"; then
            // EdupaasAddress is used and IsEduPaas is set as a side effect.
            string url = "cloud.transcode.example";
            if (RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("IsEdupaas").ToString() == "true")
            {
                IsEduPaas = true;
                url = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasAddress");
            }
            return url;
        }

        #region 转换主方法

        /// <summary>
        /// 判断是否连接成功（云转码）
        /// </summary>
        /// <returns></returns>
        public bool Cloud_Server()
        {
            try
            {
                //连接云转码服务器获取状态
                Ping pingSender = new Ping();
                // Only ICMP reachability is tested, not the HTTP service; a failed ping or any
                // exception counts as unavailable and leads to the local path.
                PingReply reply = pingSender.Send(GetCurl());
                if (reply.Status.Equals(IPStatus.Success))
                {

                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                log.WriteLog("连接云转码异常" + ex.Message);
                return false;

            }
        }

        /// <summary>
        /// 云转码上传方法,编辑器弹出窗口添加资源中附件:传swf
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        public bool Cloud_OfficeToPDF(string sourcePath, string targetPath, int order, int type, bool flag = false)
        {
            try
            {

                string valStr;
                // flag forces this branch even when IsEduPaas is false.
                if (this.IsEduPaas || flag)// EDU-Paas
                {

                    valStr = HttpUploadFile(sourcePath, type);
                    // The reply is JSON with state and Mes; when HttpUploadFile returns exception
                    // text instead, Deserialize throws and the outer catch returns false.
                    GerModel getmodel = jss.Deserialize<GerModel>(valStr);

                    // Each listed state is logged as a failure; any other state, including null,
                    // counts as success, and Mes then holds the result path.
                    if (getmodel.state == "102")
                    {
                        log.WriteLog("Edu-Paas:转换失败");
                        return false;
                    }
                    else if (getmodel.state == "103")
                    {
                        log.WriteLog("Edu-Paas:转换程序异常");
                        return false;
                    }
                    else if (getmodel.state == "104")
                    {
                        log.WriteLog("Edu-Paas:找不到转换源文件");

                        return false;
                    }
                    else if (getmodel.state == "105")
                    {
                        log.WriteLog("Edu-Paas:源文件格式错误");

                        return false;
                    }
                    else if (getmodel.state == "106")
                    {
                        log.WriteLog("Edu-Paas:验证用户失败");

                        return false;
                    }
                    else if (getmodel.state == "107")
                    {
                        log.WriteLog("Edu-Paas:缺失参数");
                        return false;
                    }
                    else if (getmodel.state == "108")
                    {
                        log.WriteLog("Edu-Paas:服务发送数据失败");
                        return false;
                    }
                    else if (getmodel.state == "109")
                    {
                        log.WriteLog("Edu-Paas:上传文件异常");
                        return false;

                    }
                    else
                    {

                        // Example: with Mes "/f/a.pdf" and targetPath "D:\t\a.pdf", order 0
                        // downloads "/f/a.swf" to "D:\t\a.swf", and any other order downloads
                        // "/f/a.pdf" to "D:\t\a.pdf".
                        if (order == 0)
                        {
                            return StartDownload("http://office.edu-paas.com" + getmodel.Mes.Replace(".pdf", ".swf"), targetPath.Replace(".pdf", ".swf"));
                        }
                        else
                        {
                            log.WriteLog("下载地址EDU-Paas：http://office.edu-paas.com" + getmodel.Mes);
                            return StartDownload("http://office.edu-paas.com" + getmodel.Mes, targetPath);
                        }

                    }






                }
                else// 云转码
                {

                    // The trimmed reply body is the result: only 107 and 105 are treated as
                    // errors, and any other text is appended to the host as the download path.
                    valStr = POSTfile(sourcePath);
                    switch (valStr)
                    {
                        case "107":
                            log.WriteLog("云转码异常：转换错误,原因：系统出错或文件不支持！");
                            return false;
                        case "105":
                            log.WriteLog("云转码异常：转换超时!");
                            return false;
                    }
                    // Same .pdf to .swf swap on both paths as in the branch above.
                    if (order == 0)
                    {
                        return StartDownload("http://cloud.transcode.example" + valStr.Replace(".pdf", ".swf"), targetPath.Replace(".pdf", ".swf"));
                    }
                    else
                    {
                        log.WriteLog("下载地址：http://cloud.transcode.example" + valStr);
                        return StartDownload("http://cloud.transcode.example" + valStr, targetPath);
                    }


                }




            }
            catch (Exception ex)
            {

                // Any exception from upload, parsing or download ends here and returns false.
                log.WriteLog("云转码上传异常：" + ex.Message + "Path:" + targetPath + "|sourcePath:" + sourcePath);
                return false;
            }
        }
        #endregion


        #region 云转码方法

        private string POSTfile(string file)
        {
            // The boundary is the current tick count in hex, so each request gets its own
            // separator.
            string boundary = "---------------------------" + System.DateTime.Now.Ticks.ToString("x");

            System.Net.WebRequest webrequest = System.Net.WebRequest.Create("http://cloud.transcode.example/server/FileHandler.ashx?key=prinovio&id=" + new GetMac().GetserverMac());  //模拟要上传到的地址  
            webrequest.Method = "POST";

            webrequest.ContentType = "multipart/form-data; boundary=" + boundary;

            StringBuilder sb = new StringBuilder();

            sb.Append("--" + boundary);
            sb.Append("\r\n");
            sb.Append("Content-Disposition: form-data; name=\"Filedata\"; filename=\"" + file.Substring(file.LastIndexOf("\\") + 1) + "\"");
            sb.Append("\r\n");
            sb.Append("Content-Type: application/octet-stream");
            sb.Append("\r\n\r\n");

            string head = sb.ToString();
            byte[] form_data = System.Text.Encoding.UTF8.GetBytes(head);
            byte[] foot_data = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

            System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            // ContentLength must equal the bytes written below (header, file and footer);
            // otherwise the request fails.
            long length = form_data.Length + fileStream.Length + foot_data.Length;

            webrequest.ContentLength = length;

            System.IO.Stream requestStream = webrequest.GetRequestStream();

            requestStream.Write(form_data, 0, form_data.Length);

            // Write the file data directly to the Stream, rather than serializing it to a string.
            byte[] buffer = new byte[Math.Min(4096, (int)fileStream.Length)];

            int bytesRead = 0;

            // Copies in chunks of at most 4096 bytes; for an empty file the buffer has length 0,
            // Read returns 0 at once, and only header and footer are sent.
            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)

                requestStream.Write(buffer, 0, bytesRead);


            requestStream.Write(foot_data, 0, foot_data.Length);

            fileStream.Close();

            requestStream.Close();

            System.Net.WebResponse responce = webrequest.GetResponse();

            System.IO.StreamReader stream = new System.IO.StreamReader(responce.GetResponseStream(), System.Text.Encoding.UTF8);

            // Trimming lets the reply be compared to the status codes and appended as a path
            // without stray whitespace.
            string reslut = stream.ReadToEnd().Trim();

            stream.Close();
            if (responce != null)
            {
                responce.Close();
                responce = null;
            }
            if (webrequest != null)
            {
                webrequest = null;
            }


            return reslut;

        }

        #endregion

        #region Edu-Paas


        /// <summary>
        /// Shape of the JSON reply in the IsEduPaas branch: state is the status code and Mes the
        /// relative path of the result.
        /// </summary>
        public class GerModel
        {
            private string _Mes;

            public string Mes
            {
                get { return _Mes; }
                set { _Mes = value; }
            }
            private string _state;

            public string state
            {
                get { return _state; }
                set { _state = value; }
            }
        }

        /// <summary>
        /// HttpPost 上传
        /// </summary>
        /// <param name="type">参数(pdf,swf,jpg,png等)</param>
        /// <param name="filepath">本地文件路径</param>
        /// <returns></returns>
        public string HttpUploadFile(string filepath, int type)
        {

            string url = string.Empty;
            string EdupaasToken = string.Empty;
            string EdupaasUserName = string.Empty;
            string EdupaasURL = string.Empty;
            string strResult = "";
            try
            {

                EdupaasURL = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasURL");
                EdupaasToken = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasToken"); //用户token

                EdupaasUserName = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasEmail"); //用户

                // The user name, token and output type from app settings travel in the query
                // string.
                url = "username=" + EdupaasUserName + "&token=" + EdupaasToken + "&type=" + type;

                url = EdupaasURL + "?" + url;


                //创建url连接请求
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                CookieContainer cookieContainer = new CookieContainer();
                request.CookieContainer = cookieContainer;
                request.AllowAutoRedirect = true;


                request.Method = "POST";

                //设置分隔值，主要就是作为一个标识用来分割正体内容
                string boundary = DateTime.Now.Ticks.ToString("X");

                // The boundary named here must match the one written into the body below.
                request.ContentType = "multipart/form-data;charset=utf-8;boundary=" + boundary;

                //头信息
                byte[] itemBoundaryBytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");

                //尾信息
                byte[] endBoundaryBytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

                //获取文件名
                int pos = filepath.LastIndexOf("\\");
                // Takes the file name after the last backslash, as in POSTfile.
                string fileName = filepath.Substring(pos + 1);

                //请求头部信息，这里才是文件信息
                StringBuilder sbHeader = new StringBuilder(string.Format(
                        "Content-Disposition:form-data;name=\"file\";filename=\"{0}\"\r\nContent-Type:application/octet-stream\r\n\r\n", fileName));

                byte[] postHeaderBytes = Encoding.UTF8.GetBytes(sbHeader.ToString());


                //所有的文件一次性全部读取（不推荐）
                FileStream fileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                //文件跟的字节流
                byte[] bArr = new byte[fileStream.Length];
                // The whole file is read into memory at once, so memory use grows with file size.
                fileStream.Read(bArr, 0, bArr.Length);
                fileStream.Close();

                // These query-string bytes are also written into the body, after the closing
                // boundary.
                byte[] param = Encoding.UTF8.GetBytes(url);
                //获取请求的Stream
                Stream postStream = request.GetRequestStream();
                //依次写入byte
                postStream.Write(itemBoundaryBytes, 0, itemBoundaryBytes.Length);
                postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                postStream.Write(bArr, 0, bArr.Length);
                postStream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
                postStream.Write(param, 0, param.Length);
                postStream.Close();

                //获取服务器的响应 
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream responseStream = response.GetResponseStream();
                StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8);
                // The reply body is returned as-is for Cloud_OfficeToPDF to parse.
                strResult = streamReader.ReadToEnd();



            }
            catch (Exception ex)
            {
                // On any error the exception text is returned in place of the reply, so the
                // caller's JSON parse fails.
                strResult = ex.ToString();
            }
            return strResult;

        }
        #endregion

        #region 通用方法
        /// <summary>
        /// 下载云转码之后的地址
        /// </summary>
        /// <param name="pathURL"></param>
        /// <param name="dwonfile"></param>
        /// <returns></returns>
        private bool StartDownload(string pathURL, string dwonfile)
        {
            bool result = false;
            WebClient mywebClient = new WebClient();
            // OpenRead runs before the try, so an unreachable URL throws a WebException to the
            // caller, where Cloud_OfficeToPDF catches it and returns false.
            Stream remoteStream1 = mywebClient.OpenRead(pathURL);
            try
            {


                // DownloadFile fetches the URL again, separately from the stream opened above, and
                // writes it to dwonfile.
                mywebClient.DownloadFile(pathURL, dwonfile);
                result = true;
            }
            catch (WebException err)
            {
                // Only WebException is caught here; result stays false.
                log.WriteLog("云转码下载错误：[" + pathURL + "]" + err.Message);

            }
            finally
            {
                // Closes the stream opened by OpenRead whether or not the download succeeded.
                remoteStream1.Close();
            }
            return result;
        }
        #endregion
        #endregion
    }
}
