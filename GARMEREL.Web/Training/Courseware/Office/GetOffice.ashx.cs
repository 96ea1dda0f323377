/*
 * Turns an uploaded Office or PDF document into a SWF preview beside it and tells the caller
 * whether the preview is ready. The posted path p is mapped to disk. If a .swf with the same base
 * name already exists, the handler answers "go" at once. Otherwise Word, PowerPoint and Excel
 * files go through the Office2pdf converter to an intermediate .pdf and then to .swf, while PDFs
 * convert to .swf directly. ProcessExec runs a FlashPrinter executable kept under the
 * application's Office folder to convert one file and waits for it to exit.
 */
using System;
using System.Web;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using System.IO;
using System.Diagnostics;

namespace GARMEREL.Web.Training.Courseware.Office
{
    /// <summary>
    /// GetOffice 的摘要说明
    /// </summary>
    public class GetOffice : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            // A log marker is written for every request, before the parameter is checked.
            LogHelper log = new LogHelper("GetOffic");
            log.WriteLog("Get");
            context.Response.ContentType = "text/plain";
            // p is read only from the posted form body, so a p sent in the query string counts as
            // missing and gets the parameter-error text.
            if (context.Request.Form["p"] != null)
            {
                string p = context.Request.Form["p"].ToString();
                // A value containing "http:" is refused with the remote-preview message; any other
                // value is treated as an application-relative path for MapPath.
                if (p.IndexOf("http:") < 0)
                {
                    string path = HttpContext.Current.Server.MapPath(p);
                    if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(path))
                    {
                        // The preview name replaces everything after the last dot with .swf, e.g.
                        // "/Files/a.docx" becomes "/Files/a.swf". p must contain a dot: otherwise
                        // LastIndexOf returns -1 and Substring throws here, outside the try block
                        // below.
                        string tail = p.Substring(0, p.LastIndexOf(".")) + ".swf";
                        string tailpath = HttpContext.Current.Server.MapPath(tail);
                        // An existing SWF is reused as the preview, so a changed source is not
                        // reconverted while the old .swf remains.
                        if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath))
                        {
                            log.WriteLog("已存在");
                            context.Response.Write("go");
                            
                        }
                        else
                        {
                            try
                            {
                              
                                // boo holds the result of the most recent conversion call. It
                                // stays false for extensions not handled below, which leads to the
                                // failure text.
                                bool boo = false ;
                                Office2pdf obj = new Office2pdf();
                                
                                // The extension is lower-cased, so ".DOCX" and ".docx" take the
                                // same branch.
                                string ExtensionName = System.IO.Path.GetExtension(path).ToLower();
                                if (ExtensionName == ".doc" || ExtensionName == ".docx")
                                {
                                    
                                    // The intermediate PDF path comes from swapping .swf for .pdf
                                    // in the preview path (a.swf becomes a.pdf in the same
                                    // folder). The first conversion, with mode argument 1, runs
                                    // only when that PDF does not exist yet.
                                    if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath.Replace(".swf", ".pdf")))
                                    {
                                        log.WriteLog("开始云转码");

                                        boo = obj.DOCConvertToPDF(path, tailpath.Replace(".swf", ".pdf"), 1);

                                         log.WriteLog("返回" + boo);
                                    }



                                    // This second stage runs whenever a PDF now exists, whatever
                                    // the first call returned, and it overwrites boo with its own
                                    // result.
                                    if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath.Replace(".swf", ".pdf")))
                                    {
                                        log.WriteLog("开始进入swf");
                                        if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath))
                                        {
                                            boo = true;
                                            log.WriteLog("swf存在" + boo);
                                        }
                                        else
                                        {
                                            // DOCConvertToPDF is called again with mode 0. Only if
                                            // that returns false does the local PDF-to-SWF
                                            // conversion run, and its result becomes the answer.
                                            boo = obj.DOCConvertToPDF(path, tailpath.Replace(".swf", ".pdf"), 0);

                                            if (!boo)
                                            {
                                                log.WriteLog("本地转换swf");
                                                boo = obj.PDFConvertToSWF(tailpath.Replace(".swf", ".pdf"), tailpath, 1);
                                            }
                                        }

                                    }
                                }
                                else if (ExtensionName == ".ppt" || ExtensionName == ".pptx")
                                {

                                    if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath.Replace(".swf", ".pdf")))
                                    {
                                        boo = obj.PPTConvertToPDF(path, tailpath.Replace(".swf", ".pdf"), 1);
                                    }
                                    // Unlike the Word and Excel branches, the PDF and SWF checks
                                    // here run only when boo is false. A true result from the
                                    // first PPT call is therefore reported as success without
                                    // looking for the .swf.
                                    if (!boo)
                                    {

                                        if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath.Replace(".swf", ".pdf")))
                                        {
                                            if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath))
                                            {
                                                boo = true;
                                            }
                                            else
                                            {
                                                boo = obj.PPTConvertToPDF(path, tailpath.Replace(".swf", ".pdf"), 0);
                                                if (!boo)
                                                {
                                                    boo = obj.PDFConvertToSWF(tailpath.Replace(".swf", ".pdf"), tailpath, 1);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (ExtensionName == ".xls" || ExtensionName == ".xlsx")
                                {
                                    // This follows the same two-stage order as the Word branch: a
                                    // PDF with mode 1 if it is missing; then, when the PDF exists
                                    // and the SWF does not, mode 0, followed by local PDF-to-SWF
                                    // if that fails.
                                    if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath.Replace(".swf", ".pdf")))
                                    {
                                        boo = obj.XLSConvertToPDF(path, tailpath.Replace(".swf", ".pdf"), 1);
                                    }
                                    if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath.Replace(".swf", ".pdf")))
                                    {
                                        if (RM.Common.DotNetFile.DirFileHelper.IsExistFile(tailpath))
                                        {
                                            boo = true;
                                        }
                                        else
                                        {
                                            boo = obj.XLSConvertToPDF(path, tailpath.Replace(".swf", ".pdf"), 0);
                                            if (!boo)
                                            {
                                                boo = obj.PDFConvertToSWF(tailpath.Replace(".swf", ".pdf"), tailpath, 1);
                                            }
                                        }
                                    }
                                }
                                else if (ExtensionName == ".pdf")
                                {
                                    // A PDF source skips the intermediate step and converts
                                    // straight to the .swf path.
                                    boo = obj.PDFConvertToSWF(path, tailpath, 1);
                                }
                                // Only the literal "go" signals a ready preview; every other reply
                                // is a message text.
                                if (boo) 
                                {
                                    context.Response.Write("go");
                                }
                                else
                                {
                                    context.Response.Write("生成预览文件失败！");
                                }
                            }
                            catch (Exception ex) 
                            {
                                // Any exception from the converters ends up here, and string
                                // concatenation appends its full ToString() text to the message.
                                context.Response.Write("预览文件生成失败！"+ex);
                            }
                        }
                    }
                    else
                    {
                        context.Response.Write("找不到指定文件！");
                    }
                }
                else
                {
                    context.Response.Write("暂不支持远程文件预览");
                }
            }
            else
            {
                context.Response.Write("参数错误！");
            }
          
        }

        /// <summary>
        /// Starts the FlashPrinter executable to convert sourceFileName into outPutFileName. It
        /// returns true once the process has exited and false when starting it throws. The exit
        /// code is not read, so true means only that the process ran to completion.
        /// </summary>
        public bool ProcessExec(string sourceFileName, string outPutFileName)
        {
            string ffdecPath = HttpContext.Current.Server.MapPath("~/Training/Courseware/Office/FlashPaper/FlashPrinter.exe");
            Process process = new Process();
            process.StartInfo.CreateNoWindow = false;
            process.StartInfo.FileName = ffdecPath;
            //进行文档转换
            //"-o": 不打开转换后的swf文件
            process.StartInfo.Arguments = string.Format("{0} {1} -o {2}", ffdecPath, sourceFileName, outPutFileName);
            try
            {
                process.Start();
                // The request thread waits here by polling HasExited until the converter finishes,
                // then sleeps two more seconds before returning.
                while (!process.HasExited)
                {
                }
                System.Threading.Thread.Sleep(2000);
                return true;
            }
            catch (Exception)
            {
                return false;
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
