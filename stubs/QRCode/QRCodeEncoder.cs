// 替身 (stand-in): 代替 ThoughtWorks.QRCode (ThoughtWorks.QRCode.Codec.QRCodeEncoder)。不是 ThoughtWorks 的代码。
// 把编码交给 NuGet 包 QRCoder, 返回真实的二维码位图。
using System.Drawing;
using System.IO;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    /// <summary>
    /// 二维码编码器 (默认: 纠错级别 M, 每个模块 4 像素, 黑码白底)
    /// </summary>
    public class QRCodeEncoder
    {
        /// <summary>
        /// 把文字 (UTF-8) 编成二维码位图
        /// </summary>
        public virtual Bitmap Encode(string content)
        {
            using (QRCodeGenerator gen = new QRCodeGenerator())
            using (QRCodeData data = gen.CreateQrCode(content ?? "", QRCodeGenerator.ECCLevel.M))
            {
                // Scale 4 and level M are fixed here, while the ThoughtWorks encoder lets callers
                // set them through QRCodeScale and QRCodeErrorCorrect.
                byte[] png = new PngByteQRCode(data).GetGraphic(4);
                using (MemoryStream ms = new MemoryStream(png))
                using (Bitmap img = new Bitmap(ms))
                {
                    return new Bitmap(img);
                }
            }
        }
    }
}
