// 替身 (stand-in): 代替 Microsoft.Office.Interop.Word (Application, Documents.Open, Document.ExportAsFixedFormat)。
// 不是微软的代码: 打开文档只记下路径, 导出 PDF 交给 LibreOffice (见 LibreOffice.cs)。
using System;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdExportFormat { wdExportFormatPDF = 17 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateWordBookmarks = 2 }

    /// <summary>Word 应用程序</summary>
    public class Application
    {
        private readonly Documents documents = new Documents();

        public Documents Documents { get { return documents; } }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    /// <summary>文档集合</summary>
    public class Documents
    {
        /// <summary>打开文档 (只用第一个参数: 文件路径)</summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = Convert.ToString(FileName);
            if (!File.Exists(path))
                throw new FileNotFoundException("找不到文档", path);
            return new Document(path);
        }
    }

    /// <summary>已打开的文档</summary>
    public class Document
    {
        private readonly string fullName;

        internal Document(string path)
        {
            fullName = Path.GetFullPath(path);
        }

        /// <summary>导出为 PDF (由 LibreOffice 完成)</summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item,
            bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags,
            bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            // Range, From, To, Item and the other export options are ignored, so the whole
            // document is always exported, whereas Word can export only a page range or the
            // current selection.
            Microsoft.Office.Interop.LibreOffice.Convert(fullName, OutputFileName, "pdf");
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }
}
