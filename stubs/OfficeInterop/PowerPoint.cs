// 替身 (stand-in): 代替 Microsoft.Office.Interop.PowerPoint (Application, Presentations.Open, Presentation.SaveAs)
// 和 Microsoft.Office.Core.MsoTriState。不是微软的代码: 打开演示文稿只记下路径, 另存为 PDF 交给 LibreOffice (见 LibreOffice.cs)。
using System;
using System.IO;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public enum PpSaveAsFileType { ppSaveAsPDF = 32 }

    /// <summary>PowerPoint 应用程序</summary>
    public class Application
    {
        private readonly Presentations presentations = new Presentations();

        public Presentations Presentations { get { return presentations; } }

        public void Quit()
        {
        }
    }

    /// <summary>演示文稿集合</summary>
    public class Presentations
    {
        /// <summary>打开演示文稿 (只用第一个参数: 文件路径)</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            if (!File.Exists(FileName))
                throw new FileNotFoundException("找不到演示文稿", FileName);
            return new Presentation(FileName);
        }
    }

    /// <summary>已打开的演示文稿</summary>
    public class Presentation
    {
        private readonly string fullName;

        internal Presentation(string path)
        {
            fullName = Path.GetFullPath(path);
        }

        /// <summary>另存为 (只支持 PDF, 由 LibreOffice 完成)</summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            // FileFormat and EmbedTrueTypeFonts are ignored and the output is always a PDF, unlike
            // PowerPoint, which saves in the format it is given.
            Microsoft.Office.Interop.LibreOffice.Convert(fullName, FileName, "pdf");
        }

        public void Close()
        {
        }
    }
}
