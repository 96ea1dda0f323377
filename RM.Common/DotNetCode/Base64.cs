using System;
using System.Text;

// 调用方 (OfficeShow.aspx.cs, ADOTKS_Recorded2.cs) 经 RM.Common.DotNetEncrypt 用 Base64, 故放在该命名空间
namespace RM.Common.DotNetEncrypt
{
    /// <summary>
    /// Base64 编码 (UTF-8), 用于在网址里传文件路径
    /// </summary>
    public class Base64
    {
        /// <summary>
        /// 编码; 空串原样返回
        /// </summary>
        public string base64Encode(string data)
        {
            // Both null and "" are returned unchanged.
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }
            // The output may contain '+', '/' and '=', which need URL-encoding in a query string.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }
    }
}
