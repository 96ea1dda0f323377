/*
 * Packs a single file or a whole directory tree into a new zip archive, and unpacks an archive
 * into a target directory. ZipFile maps its 0 to 9 level onto the three framework compression
 * levels and streams each file into its entry through AddEntry in blocks of the given size. UnZip
 * resolves each entry against the full target path and skips any entry whose resolved path falls
 * outside that directory.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace RM.Common.DotNetFile
{
    /// <summary>
    /// 压缩: 把一个文件 (或一个目录) 打成 zip
    /// </summary>
    public static class ZipClass
    {
        /// <summary>压缩 (默认压缩级别)</summary>
        public static void ZipFile(string fileToZip, string zipedFile)
        {
            // The default call uses level 6, which maps to Optimal, and 2048-byte blocks.
            ZipFile(fileToZip, zipedFile, 6, 2048);
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="fileToZip">要压缩的文件或目录 (物理路径)</param>
        /// <param name="zipedFile">生成的 zip (物理路径)</param>
        /// <param name="compressionLevel">0-9: 0 不压缩, 1-5 快速, 6-9 最佳</param>
        /// <param name="blockSize">每次读写的字节数</param>
        public static void ZipFile(string fileToZip, string zipedFile, int compressionLevel, int blockSize)
        {
            string source = FilePath.Local(fileToZip);
            string target = FilePath.Local(zipedFile);
            // Levels 0 and below mean no compression, 1 to 5 mean Fastest and 6 or above mean
            // Optimal, so level 3 gives Fastest and level 9 gives Optimal.
            CompressionLevel level = compressionLevel <= 0 ? CompressionLevel.NoCompression
                : compressionLevel < 6 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
            if (blockSize <= 0) blockSize = 2048;
            string dir = Path.GetDirectoryName(target);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            // FileMode.Create replaces any existing zip at the target path.
            using (FileStream zipStream = new FileStream(target, FileMode.Create))
            using (ZipArchive archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
            {
                if (Directory.Exists(source))
                {
                    string root = source.TrimEnd('/', '\\');
                    // Entry names are paths relative to the directory, with forward slashes, so
                    // "C:\\src\\a\\b.txt" under "C:\\src" is stored as "a/b.txt". Empty
                    // subdirectories get no entry.
                    foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                        AddEntry(archive, file, file.Substring(root.Length + 1).Replace('\\', '/'), level, blockSize);
                }
                else
                {
                    if (!File.Exists(source)) throw new FileNotFoundException("要压缩的文件不存在", fileToZip);
                    AddEntry(archive, source, Path.GetFileName(source), level, blockSize);
                }
            }
        }

        private static void AddEntry(ZipArchive archive, string file, string name, CompressionLevel level, int blockSize)
        {
            ZipArchiveEntry entry = archive.CreateEntry(name, level);
            // The entry keeps the source file's last write time.
            entry.LastWriteTime = File.GetLastWriteTime(file);
            using (Stream output = entry.Open())
            using (FileStream input = File.OpenRead(file))
            {
                byte[] buffer = new byte[blockSize];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    output.Write(buffer, 0, read);
            }
        }
    }

    /// <summary>
    /// 解压 zip
    /// </summary>
    public static class UnZipClass
    {
        /// <summary>
        /// 解压: args[0] zip 文件, args[1] 目标目录 (没有时为 zip 所在目录)
        /// </summary>
        public static void UnZip(string[] args)
        {
            if (args == null || args.Length == 0) throw new ArgumentException("args");
            string zip = FilePath.Local(args[0]);
            // Without a second argument, the archive is extracted into the folder that holds the
            // zip file.
            string target = args.Length > 1 && !string.IsNullOrEmpty(args[1]) ? FilePath.Local(args[1]) : Path.GetDirectoryName(zip);
            string fullTarget = Path.GetFullPath(target);
            Directory.CreateDirectory(fullTarget);
            using (ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(zip))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string name = entry.FullName.Replace('\\', '/');
                    string dest = Path.GetFullPath(Path.Combine(fullTarget, name));
                    // 不许解到目标目录之外
                    if (!(dest + Path.DirectorySeparatorChar).StartsWith(fullTarget.TrimEnd('/', '\\') + Path.DirectorySeparatorChar, StringComparison.Ordinal)) continue;
                    // Names ending in a slash are directory entries and only create the folder.
                    if (name.EndsWith("/"))
                    {
                        Directory.CreateDirectory(dest);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    // Files already at the destination are overwritten.
                    entry.ExtractToFile(dest, true);
                }
            }
        }
    }
}
