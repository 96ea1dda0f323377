using System.Security.Cryptography;
using System.Text;

// 调用方 (如 T1/StudentLogin.aspx.cs) 只 using RM.Common.DotNetEncrypt 就用 Md5Helper, 故放在该命名空间
namespace RM.Common.DotNetEncrypt
{
    /// <summary>
    /// MD5 摘要 (UTF-8 编码, 小写十六进制), 用于存密码
    /// </summary>
    public static class Md5Helper
    {
        /// <param name="str">原文</param>
        /// <param name="code">16: 取 32 位摘要的中间 16 位 (第 9 到 24 位); 其他: 32 位</param>
        public static string MD5(string str, int code)
        {
            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // null hashes the same as "".
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
            }
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash)
            {
                // Lowercase hex. Stored passwords are compared with this exact text.
                sb.Append(b.ToString("x2"));
            }
            string result = sb.ToString();
            // Substring(8, 16) takes characters 9 to 24 of the 32-character digest.
            return code == 16 ? result.Substring(8, 16) : result;
        }
    }
}
