/*
 * Checks uploaded or saved image files and writes resized copies of images. The two Verifyimg
 * overloads test a posted file in order of cost: presence, extension against
 * ImageHelper.AllowExtensions, size against ImageHelper.MaxSize, and last a content check by
 * ImageHelper.IsImage. They return "ok" or a message for the user. Verifedimg applies the same
 * content check to a file already on disk and deletes the file when the check fails. MakeThumbnail
 * loads the source fully into memory, works out the target size and source rectangle from the
 * mode, draws, and hands the bitmap to Save, which picks the encoder from the target extension;
 * paths go through Local before use.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using FileUpload = System.Web.UI.WebControls.FileUpload;

namespace RM.Common.DotNetImage
{
    /// <summary>
    /// 图片处理: 缩略图, 上传图片的检查
    /// </summary>
    public class ImgOperate
    {
        /// <summary>
        /// 检查上传控件中的图片: 合格返回 "ok", 否则返回给用户看的原因
        /// </summary>
        public string Verifyimg(FileUpload upload)
        {
            // A null control is passed on as a null file, so it gets the same "choose an image"
            // message as an empty upload.
            return Verifyimg(upload == null ? null : upload.PostedFile);
        }

        /// <summary>
        /// 检查上传的图片 (扩展名、大小、文件头): 合格返回 "ok", 否则返回给用户看的原因
        /// </summary>
        public string Verifyimg(HttpPostedFile file)
        {
            if (file == null || file.ContentLength <= 0 || string.IsNullOrEmpty(file.FileName)) return "请选择要上传的图片";
            // The extension is compared without its dot and in lower case, so "Photo.JPG" becomes
            // "jpg".
            string ext = Path.GetExtension(file.FileName).TrimStart('.').ToLowerInvariant();
            if (Array.IndexOf(ImageHelper.AllowExtensions, ext) < 0) return "图片格式不正确, 只能上传 jpg、jpeg、gif、png、bmp 图片";
            if (file.ContentLength > ImageHelper.MaxSize) return "图片不能超过 2M";
            // The content check runs last, only after the cheap name and size tests have passed.
            if (!ImageHelper.IsImage(file.InputStream)) return "上传的文件不是有效的图片";
            return "ok";
        }

        /// <summary>
        /// 检查已保存的文件: 扩展名是图片而内容不是图片的 (伪装的文件) 删掉.
        /// 返回文件是否保留
        /// </summary>
        public bool Verifedimg(string filePath)
        {
            string file = Local(filePath);
            if (!File.Exists(file)) return false;
            string ext = Path.GetExtension(file).TrimStart('.').ToLowerInvariant();
            // Files whose extension is not an image type are kept without reading their content;
            // only image-named files are checked.
            if (Array.IndexOf(ImageHelper.AllowExtensions, ext) < 0) return true;
            bool ok;
            using (FileStream fs = File.OpenRead(file))
                ok = ImageHelper.IsImage(fs);
            // Deletion happens after the using block has closed the stream, since an open handle
            // would keep the file from being deleted on Windows.
            if (!ok) File.Delete(file);
            return ok;
        }

        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="originalImagePath">原图 (物理路径)</param>
        /// <param name="thumbnailPath">缩略图 (物理路径, 可与原图相同; 格式按扩展名)</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        /// <param name="mode">HW: 指定宽高 (可能变形); W: 指定宽, 高按比例; H: 指定高, 宽按比例; Cut: 指定宽高, 居中裁剪不变形</param>
        /// <param name="quality">JPEG 质量 1-100, 0 为默认 (90)</param>
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode, int quality = 0)
        {
            Image original;
            // 先读进内存, 原图和缩略图可以是同一个文件
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(Local(originalImagePath))))
            using (Image fromFile = Image.FromStream(ms))
            {
                // The decoded image is copied into a new Bitmap so it no longer depends on the
                // memory stream, which GDI+ needs to stay open for an image made by
                // Image.FromStream; the source file is never held open, so thumbnailPath may
                // overwrite it.
                original = new Bitmap(fromFile);
            }
            using (original)
            {
                int towidth = width, toheight = height;
                int x = 0, y = 0, ow = original.Width, oh = original.Height;
                // A null mode means HW, and any unknown mode falls through the same way,
                // stretching the full source to width by height.
                switch ((mode ?? "HW").ToUpperInvariant())
                {
                    case "W":
                        // Height follows the source ratio with integer division: an 800x600 source
                        // at width 200 gives 600*200/800 = 150; Math.Max keeps at least one pixel.
                        toheight = Math.Max(1, original.Height * width / original.Width);
                        break;
                    case "H":
                        // Width follows the source ratio the same way: 800x600 at height 100 gives
                        // 800*100/600 = 133.
                        towidth = Math.Max(1, original.Width * height / original.Height);
                        break;
                    case "CUT":
                        // A source wider than the target ratio keeps its full height and takes a
                        // centred strip of width. For 800x600 into 200x200, ow = 600*200/200 = 600
                        // and x = (800-600)/2 = 100, so the source rectangle is 100,0,600,600.
                        if ((double)original.Width / original.Height > (double)towidth / toheight)
                        {
                            ow = original.Height * towidth / toheight;
                            x = (original.Width - ow) / 2;
                        }
                        else
                        {
                            // A source that is taller, or has the same ratio, keeps its full width
                            // and takes a centred band of height, offset by half the excess.
                            oh = original.Width * toheight / towidth;
                            y = (original.Height - oh) / 2;
                        }
                        break;
                }
                using (Bitmap bitmap = new Bitmap(towidth, toheight))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        // Filling with white first means transparent parts of the source come out
                        // white in the thumbnail.
                        g.Clear(Color.White);
                        g.DrawImage(original, new Rectangle(0, 0, towidth, toheight), new Rectangle(x, y, ow, oh), GraphicsUnit.Pixel);
                    }
                    // Quality outside 1..100, including the default 0, becomes 90.
                    Save(bitmap, Local(thumbnailPath), quality <= 0 || quality > 100 ? 90 : quality);
                }
            }
        }

        private static void Save(Bitmap bitmap, string path, int quality)
        {
            string dir = Path.GetDirectoryName(path);
            // The target folder is created if needed; a bare file name has no directory part and
            // skips this step.
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            string ext = Path.GetExtension(path).ToLowerInvariant();
            // Only .png, .gif and .bmp choose their own format; any other extension, including
            // .jpg, .jpeg or none, is written as JPEG.
            switch (ext)
            {
                case ".png": bitmap.Save(path, ImageFormat.Png); return;
                case ".gif": bitmap.Save(path, ImageFormat.Gif); return;
                case ".bmp": bitmap.Save(path, ImageFormat.Bmp); return;
            }
            // The JPEG encoder is looked up by format GUID because the quality setting can only be
            // passed through an explicit encoder.
            ImageCodecInfo jpeg = null;
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
                if (codec.FormatID == ImageFormat.Jpeg.Guid) jpeg = codec;
            // Without that encoder the image is still saved as JPEG, only with the encoder's
            // default quality.
            if (jpeg == null)
            {
                bitmap.Save(path, ImageFormat.Jpeg);
                return;
            }
            using (EncoderParameters ps = new EncoderParameters(1))
            {
                ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                bitmap.Save(path, jpeg, ps);
            }
        }

        internal static string Local(string path)
        {
            // On systems whose separator is '/', Windows-style backslashes are turned into
            // slashes; on Windows, and for null or empty input, the path is returned as is.
            if (!string.IsNullOrEmpty(path) && Path.DirectorySeparatorChar == '/') return path.Replace('\\', '/');
            return path;
        }
    }
}
