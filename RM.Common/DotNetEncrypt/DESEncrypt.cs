/*
 * Encrypts and decrypts text with DES, deriving the key from an MD5 hash of the key text and
 * carrying the cipher bytes as an uppercase hex string. Encrypt and Decrypt must be given the same
 * key text, since both build their cipher through CreateDes. A null key on either side uses the
 * built-in default key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RM.Common.DotNetEncrypt
{
    /// <summary>
    /// DES 加密/解密: 密钥取密钥文字 MD5 的前 8 个字符, 密文为十六进制大写
    /// </summary>
    public static class DESEncrypt
    {
        /// <summary>不给密钥时用的固定密钥</summary>
        private const string DefaultKey = "GARMEREL";

        /// <summary>加密</summary>
        public static string Encrypt(string text, string sKey)
        {
            using (DESCryptoServiceProvider des = CreateDes(sKey))
            using (MemoryStream ms = new MemoryStream())
            {
                // Null text is encrypted as the empty string, which still yields one full padded
                // block of 16 hex characters.
                byte[] input = Encoding.UTF8.GetBytes(text ?? "");
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                }
                StringBuilder ret = new StringBuilder();
                // Each byte becomes two uppercase hex digits, so the output is twice the cipher
                // length; for example, 8 bytes give 16 characters.
                foreach (byte b in ms.ToArray()) ret.AppendFormat("{0:X2}", b);
                return ret.ToString();
            }
        }

        /// <summary>解密; 密文不是本类加密所得时抛出 FormatException / CryptographicException</summary>
        public static string Decrypt(string text, string sKey)
        {
            if (string.IsNullOrEmpty(text)) return "";
            // Hex text must have an even length because each byte takes two characters, so "ABC"
            // is rejected before decryption.
            if (text.Length % 2 != 0) throw new FormatException("密文长度不对");
            byte[] input = new byte[text.Length / 2];
            for (int i = 0; i < input.Length; i++)
                input[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            using (DESCryptoServiceProvider des = CreateDes(sKey))
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    // Flushing the final block strips the padding; a wrong key or altered text
                    // usually surfaces here as a CryptographicException.
                    cs.FlushFinalBlock();
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// Builds the cipher from the first 8 characters of the uppercase hex MD5 of the key text,
        /// taken as ASCII bytes, which gives exactly the 8-byte key DES needs. The same bytes serve
        /// as the IV, so the same key text and input always produce the same cipher text.
        /// </summary>
        private static DESCryptoServiceProvider CreateDes(string sKey)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sKey ?? DefaultKey));
            StringBuilder hex = new StringBuilder();
            foreach (byte b in hash) hex.AppendFormat("{0:X2}", b);
            byte[] key = Encoding.ASCII.GetBytes(hex.ToString().Substring(0, 8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = key;
            des.IV = key;
            return des;
        }
    }
}
