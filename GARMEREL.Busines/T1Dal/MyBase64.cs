/*
 * Converts text to and from Base64 of its UTF-8 bytes, and byte arrays to and from hex text. Both
 * Base64 methods return their input unchanged if any step throws, so a failed call looks the same
 * as a call that changed nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace T1Dal
{
    public class MyBase64
    {

        public MyBase64()
        {
        }

        ///<summary>  
        /// 用于Url传输的64位加密的方法 
        ///</summary> 
        public string base64Encode(string data)
        {
            try
            {
                byte[] buff = new byte[data.Length];

                // UTF-8 can use several bytes for one character, e.g. "é" becomes two bytes, so
                // the Base64 length follows the byte count, not data.Length.
                buff = System.Text.Encoding.UTF8.GetBytes(data);

                string encodestr = Convert.ToBase64String(buff);

                return encodestr;
            }
            catch
            {
                // Any exception, such as data being null, gives back the argument itself.
                return data;
            }
        }


        ///<summary> 
        /// base64编码的解码方法 
        ///</summary> 
        public string base64Decode(string data)
        {
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();

                // Text that is not valid Base64, e.g. "abc" whose length is not a multiple of
                // four, throws FormatException here, and the catch returns "abc" unchanged.
                byte[] todecode_byte = Convert.FromBase64String(data);
                // Counting the characters first sizes the array exactly for the GetChars call
                // below.
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);

                char[] decoded_char = new char[charCount];

                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);

                string result = new String(decoded_char);
                return result;
            }
            catch
            {
                return data;
            }
        }

        /// <summary>  
        /// byte数组转为16进制字符串（每个byte两位）  
        /// </summary>  
        public string ByteToString(byte[] bytes)
        {
            // Each byte becomes two uppercase hex digits, e.g. {0x0A, 0xFF} gives "0AFF"; an empty
            // array gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                // 将每个byte以16进制的2位数的格式放到StringBuilder。 
                sb.AppendFormat("{0:X2}", b);
            }
            return sb.ToString();
        }

        /// <summary> 
        /// 16进制字符串转为byte数组 
        /// </summary> 
        /// <param name="str">16进制字符串</param> 
        /// <returns>一个byte数组</returns> 
        public byte[] StringToByte(string str)
        {

            //定义一个byte数组，大小是存储的字符串的一半         

            byte[] byStr = new byte[str.Length / 2];
            //循环读取每2个字符

            for (int i = 0; i < str.Length / 2; i++)
            {

                //以16进制的方式读取，并转换为int值                  

                int iValue = Convert.ToInt32(str.Substring(i * 2, 2), 16);

                //强制将int转换成byte

                byStr[i] = (byte)iValue;

            }

            //返回一个byte数组 

            return byStr;
        }
    }
}
