/*
 * Looks up an IPv4 address in the IP database file and fills Country and Local. IPLocation parses
 * the address and reads the whole file into memory on every call. Lookup then binary-searches the
 * index for the range start and checks the record's end IP. ReadLocation follows redirect bytes to
 * the country and area strings. Country and Local are reset at the start of each call, so they
 * stay empty after a failed lookup.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace RM.Common.DotNetCode
{
    /// <summary>
    /// 按 IP 查地址, 读纯真格式的 IP 库 (QQWry.Dat, 站点的 Themes/IPScaner/QQWry.Dat)。
    /// 文件格式: 头 8 字节 = 第一条和最后一条索引的偏移; 索引每条 7 字节 = 起始 IP (4 字节) + 记录偏移 (3 字节),
    /// 按起始 IP 升序; 记录 = 结束 IP (4 字节) + 国家 + 地区。国家/地区是 GBK 编码以 0 结尾的串,
    /// 或重定向: 0x01 + 3 字节偏移 (国家和地区都在那里), 0x02 + 3 字节偏移 (只有该串在那里)。
    /// 整数都是小端。
    /// </summary>
    public class IPScanerHelper
    {
        private const byte RedirectAll = 0x01;
        private const byte RedirectString = 0x02;

        /// <summary>
        /// IP 库文件的物理路径
        /// </summary>
        public string DataPath { get; set; }

        /// <summary>
        /// 要查的 IPv4 地址
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 查到的国家 (或省市)
        /// </summary>
        public string Country { get; private set; }

        /// <summary>
        /// 查到的地区 (或运营商)
        /// </summary>
        public string Local { get; private set; }

        /// <summary>
        /// 查地址: 返回 "国家 地区"; 地址不合法、库文件不在或查不到时返回 "未知地址"
        /// </summary>
        public string IPLocation()
        {
            Country = "";
            Local = "";
            uint ip;
            if (!TryParseIPv4(IP, out ip) || string.IsNullOrEmpty(DataPath) || !File.Exists(DataPath))
            {
                return "未知地址";
            }
            byte[] data = File.ReadAllBytes(DataPath);
            if (!Lookup(data, ip))
            {
                return "未知地址";
            }
            string result = (Country + " " + Local).Trim();
            // Either part may be empty, e.g. Country "X" with empty Local gives "X".
            return result.Length == 0 ? "未知地址" : result;
        }

        private static bool TryParseIPv4(string text, out uint ip)
        {
            ip = 0;
            IPAddress address;
            if (string.IsNullOrEmpty(text) || !IPAddress.TryParse(text.Trim(), out address))
            {
                return false;
            }
            if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                if (IPAddress.IsLoopback(address))
                {
                    address = IPAddress.Loopback;
                }
                else
                {
                    return false;
                }
            }
            byte[] b = address.GetAddressBytes();
            ip = ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
            return true;
        }

        private bool Lookup(byte[] data, uint ip)
        {
            if (data.Length < 8)
            {
                return false;
            }
            long first = ReadUInt32(data, 0);
            long last = ReadUInt32(data, 4);
            // Rejects an index range that is reversed or whose last entry runs past the end of the
            // file.
            if (first > last || last + 7 > data.Length)
            {
                return false;
            }
            // 二分查找起始 IP <= ip 的最后一条索引
            long low = 0;
            // Entries are 7 bytes apart, so high is the last entry's index, e.g. first 100 and
            // last 114 give entries 0 to 2.
            long high = (last - first) / 7;
            long found = -1;
            while (low <= high)
            {
                long mid = (low + high) / 2;
                uint start = ReadUInt32(data, (int)(first + mid * 7));
                // Moving right while start <= ip leaves found at the last entry starting at or
                // below ip.
                if (start <= ip)
                {
                    found = mid;
                    low = mid + 1;
                }
                else
                {
                    high = mid - 1;
                }
            }
            if (found < 0)
            {
                return false;
            }
            int recordOffset = ReadUInt24(data, (int)(first + found * 7 + 4));
            uint end = ReadUInt32(data, recordOffset);
            // An ip above the found range's end falls in a gap between ranges.
            if (ip > end)
            {
                return false;
            }
            ReadLocation(data, recordOffset + 4);
            return true;
        }

        private void ReadLocation(byte[] data, int offset)
        {
            byte mode = data[offset];
            if (mode == RedirectAll)
            {
                // Mode 1 moves to the target and reads both strings there; that target may itself
                // begin with mode 2.
                ReadLocation(data, ReadUInt24(data, offset + 1));
                return;
            }
            int areaOffset;
            if (mode == RedirectString)
            {
                Country = ReadString(data, ReadUInt24(data, offset + 1));
                // After a mode 2 country, the area follows the 4-byte redirect (mode byte plus 3
                // offset bytes).
                areaOffset = offset + 4;
            }
            else
            {
                int length;
                Country = ReadString(data, offset, out length);
                // An inline country is followed by its zero terminator, then the area.
                areaOffset = offset + length + 1;
            }
            Local = ReadArea(data, areaOffset);
        }

        private static string ReadArea(byte[] data, int offset)
        {
            if (offset >= data.Length)
            {
                return "";
            }
            byte mode = data[offset];
            if (mode == RedirectAll || mode == RedirectString)
            {
                int target = ReadUInt24(data, offset + 1);
                // A redirect with offset 0 gives no area text.
                return target == 0 ? "" : ReadString(data, target);
            }
            return ReadString(data, offset);
        }

        private static string ReadString(byte[] data, int offset)
        {
            int length;
            return ReadString(data, offset, out length);
        }

        private static string ReadString(byte[] data, int offset, out int length)
        {
            int end = offset;
            // Stops at a zero byte or at the end of the data, so an unterminated string ends at
            // the array's end.
            while (end < data.Length && data[end] != 0)
            {
                end++;
            }
            length = end - offset;
            return GetEncoding().GetString(data, offset, length).Trim();
        }

        private static Encoding GetEncoding()
        {
            try
            {
                return Encoding.GetEncoding(936);
            }
            catch (Exception)
            {
                // UTF-8 is used when code page 936 isn't available on the runtime.
                return Encoding.UTF8;
            }
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            // Little-endian: data[offset] is the lowest byte, e.g. bytes 04 03 02 01 give
            // 0x01020304.
            return (uint)(data[offset] | (data[offset + 1] << 8) | (data[offset + 2] << 16)) | ((uint)data[offset + 3] << 24);
        }

        private static int ReadUInt24(byte[] data, int offset)
        {
            // Three little-endian bytes give 0 to 16,777,215.
            return data[offset] | (data[offset + 1] << 8) | (data[offset + 2] << 16);
        }
    }
}
