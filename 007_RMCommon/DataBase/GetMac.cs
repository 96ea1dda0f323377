using System;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Text;
using RM.DataBase.Base.Factory;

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
    /// 本机机器码 (网卡物理地址) 和授权 (appSettings "RegistrationCode": "版本类型|到期日", 可为 Base64)
    /// </summary>
    public class GetMac
    {
        /// <summary>第一块在用的非回环网卡的物理地址, 如 "00:1A:2B:3C:4D:5E"; 取不到时为空串</summary>
        public string GetserverMac()
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                    if (bytes.Length == 0) continue;
                    return BitConverter.ToString(bytes).Replace('-', ':');
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>读授权; 没有或读不出时为 null</summary>
        public Shouquan GetZhengshu()
        {
            string code = (DbFactory.AppSetting("RegistrationCode") ?? "").Trim();
            if (code.Length == 0) return null;
            if (code.IndexOf('|') < 0)
            {
                try { code = Encoding.UTF8.GetString(Convert.FromBase64String(code)); }
                catch (FormatException) { return null; }
            }
            string[] parts = code.Split('|');
            DateTime edate;
            if (parts.Length < 2 || !DateTime.TryParse(parts[1].Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out edate)) return null;
            return new Shouquan { ZcType = parts[0].Trim(), Edate = edate };
        }

        /// <summary>自动注册: 要连厂商的授权服务器, 这里没有; 返回提示和机器码, 请手动写 RegistrationCode</summary>
        public string Zidong()
        {
            return "无法连接授权服务器, 请手动注册。机器码: " + GetserverMac().Replace(":", "");
        }
    }
}
