// 替身 (stand-in) 的公共部分: Microsoft Office 互操作 (Word/Excel) 的替身把文档转换交给 LibreOffice
// (soffice --headless --convert-to pdf --outdir <目录> <文件>, Debian 包 libreoffice-writer / libreoffice-calc)。
// appSettings: SofficePath (默认 soffice), SofficeTimeoutSeconds (默认 120)
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Microsoft.Office.Interop
{
    /// <summary>
    /// Conversion runs in a separate soffice process, one conversion at a time within this process.
    /// The output is therefore LibreOffice's rendering rather than Word's or Excel's own export.
    /// Failures come out as FileNotFoundException, TimeoutException or IOException rather than COM
    /// exceptions.
    /// </summary>
    internal static class LibreOffice
    {
        // 同一进程内一次只转一个 (每次用临时目录里自己的 LibreOffice 用户配置, 用完删除)
        static readonly object sync = new object();

        /// <summary>
        /// 用 soffice 把 sourcePath 转成 format (pdf, txt, ...), 结果写到 targetPath
        /// </summary>
        public static void Convert(string sourcePath, string targetPath, string format)
        {
            if (!File.Exists(sourcePath))
                throw new FileNotFoundException("找不到要转换的文件", sourcePath);
            string exe = ConfigurationManager.AppSettings["SofficePath"];
            if (string.IsNullOrEmpty(exe)) exe = "soffice";
            int timeout;
            if (!int.TryParse(ConfigurationManager.AppSettings["SofficeTimeoutSeconds"], out timeout) || timeout <= 0) timeout = 120;

            string work = Path.Combine(Path.GetTempPath(), "garmerel_office_" + Guid.NewGuid().ToString("N"));
            string outdir = Path.Combine(work, "out");
            string profile = Path.Combine(work, "profile");
            Directory.CreateDirectory(outdir);
            try
            {
                lock (sync)
                {
                    ProcessStartInfo psi = new ProcessStartInfo(exe,
                        "--headless --norestore --nologo \"-env:UserInstallation=" + new Uri(profile + "/").AbsoluteUri + "\""
                        + " --convert-to " + format + " --outdir \"" + outdir + "\" \"" + Path.GetFullPath(sourcePath) + "\"");
                    psi.UseShellExecute = false;
                    psi.RedirectStandardOutput = true;
                    psi.RedirectStandardError = true;
                    psi.CreateNoWindow = true;
                    psi.EnvironmentVariables["HOME"] = Path.GetTempPath();
                    using (Process p = Process.Start(psi))
                    {
                        var stdout = p.StandardOutput.ReadToEndAsync();
                        var stderr = p.StandardError.ReadToEndAsync();
                        if (!p.WaitForExit(timeout * 1000))
                        {
                            try { p.Kill(); } catch (InvalidOperationException) { }
                            throw new TimeoutException("soffice 转换超时: " + sourcePath);
                        }
                        p.WaitForExit();
                        string[] made = Directory.GetFiles(outdir);
                        if (made.Length == 0)
                            throw new IOException("soffice 转换失败 (退出码 " + p.ExitCode + "): " + stdout.Result + stderr.Result);
                        string dir = Path.GetDirectoryName(Path.GetFullPath(targetPath));
                        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                        if (File.Exists(targetPath)) File.Delete(targetPath);
                        File.Move(made[0], targetPath);
                    }
                }
            }
            finally
            {
                try { Directory.Delete(work, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            }
        }
    }
}
