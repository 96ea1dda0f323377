using System;
using System.Net.NetworkInformation;

namespace RM.DataBase
{
    /// <summary>
    /// 授权信息: 版本类型和到期日 (3013-01-01 表示不限期)
    /// </summary>
    public class Shouquan
    {
        public string ZcType { get; set; }
        public DateTime Edate { get; set; }
    }

    /// <summary>
    /// 本机机器码 (网卡物理地址) 和授权
    /// </summary>
    public class GetMac
    {
        /// <summary>第一块在用的非回环网卡的物理地址, 如 "00:1A:2B:3C:4D:5E"; 取不到时为空串</summary>
        public string GetserverMac()
        {
            try
            {
                // The first adapter in the system's listed order is used, so adding or removing
                // adapters can change the result.
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                    // Adapters with no physical address, such as some tunnels, are skipped.
                    if (bytes.Length == 0) continue;
                    return BitConverter.ToString(bytes).Replace('-', ':');
                }
            }
            catch (Exception)
            {
            }
            // Any failure also ends here with "".
            return "";
        }

        /// <summary>
        /// 读授权: 注册码由厂商按机器码签发, 校验方法不在本程序中, 所以这里不认任何注册码, 总是 null (未授权)
        /// </summary>
        public Shouquan GetZhengshu()
        {
            return null;
        }
        /// <summary>自动注册: 要连厂商的授权服务器, 这里没有; 返回提示和机器码, 请手动写 RegistrationCode</summary>
        public string Zidong()
        {
            // The colons are removed, so "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E". With no
            // adapter found, only the text is returned.
            return "无法连接授权服务器, 请手动注册。机器码: " + GetserverMac().Replace(":", "");
        }
    }
}
