/*
 * Converts a PowerPoint file to PDF by automating a local PowerPoint instance: it opens the source
 * and saves it as PDF. It returns true only if both steps ran without an exception; any exception
 * is logged instead of thrown.
 */
using System;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace GARMEREL.Web.Training.Courseware.Office
{
    public partial class Office2pdf
    {
        /// <summary>
        /// PPT文件转PDF(Office2007 或者以上版本才支持)
        /// </summary>
        /// <param name="sourcePath">源文件路径</param>
        /// <param name="targetPath">目标文件路径</param>
        public bool Local_PPTConvertToPDF(string sourcePath, string targetPath)
        {
            bool result = false;
            PowerPoint.Application application = null;
            PowerPoint.Presentation presentation = null;
            try
            {
                application = new PowerPoint.Application();
                // The file is opened read-only, not as untitled, and with no window.
                presentation = application.Presentations.Open(sourcePath, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
                presentation.SaveAs(targetPath, PowerPoint.PpSaveAsFileType.ppSaveAsPDF, MsoTriState.msoTrue);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                log.WriteLog("PPT转PDF错误：" + ex.ToString());
            }
            finally
            {
                // Cleanup runs on success and failure alike. It closes the presentation and quits
                // the application, then forces a collection so the COM references are released and
                // the PowerPoint process can exit.
                if (presentation != null)
                {
                    presentation.Close();
                    presentation = null;
                }
                if (application != null)
                {
                    application.Quit();
                    application = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return result;
        }
    }
}
