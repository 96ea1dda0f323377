// 替身 (stand-in): 代替 Microsoft.Office.Interop.Excel (ApplicationClass, Workbooks.Open, Workbook.ExportAsFixedFormat)。
// 不是微软的代码: 打开工作簿只记下路径, 导出 PDF 交给 LibreOffice (见 LibreOffice.cs)。
using System;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypePDF = 0 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0 }

    /// <summary>Excel 应用程序</summary>
    public class ApplicationClass
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks { get { return workbooks; } }

        public void Quit()
        {
        }
    }

    /// <summary>工作簿集合</summary>
    public class Workbooks
    {
        /// <summary>打开工作簿 (只用第一个参数: 文件路径)</summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            if (!File.Exists(Filename))
                throw new FileNotFoundException("找不到工作簿", Filename);
            return new Workbook(Filename);
        }
    }

    /// <summary>已打开的工作簿</summary>
    public class Workbook
    {
        private readonly string fullName;

        internal Workbook(string path)
        {
            fullName = Path.GetFullPath(path);
        }

        /// <summary>导出为 PDF (由 LibreOffice 完成)</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr)
        {
            // Type, Quality, From, To and the other options are ignored, so the whole workbook
            // always becomes a PDF, whereas Excel honours a From–To page range.
            Microsoft.Office.Interop.LibreOffice.Convert(fullName, Convert.ToString(Filename), "pdf");
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }
}
