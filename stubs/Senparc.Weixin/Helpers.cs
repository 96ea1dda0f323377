// 替身 (plain stand-in): 代替 Senparc.Weixin.MP SDK 的 Senparc.Weixin.MP.Helpers.DateTimeHelper (微信的 Unix 时间 → DateTime)。
using System;

namespace Senparc.Weixin.MP.Helpers
{
    public static class DateTimeHelper
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Unix 秒 → 本地时间</summary>
        public static DateTime GetDateTimeFromXml(long dateTimeFromXml)
        {
            return Epoch.AddSeconds(dateTimeFromXml).ToLocalTime();
        }

        public static DateTime GetDateTimeFromXml(string dateTimeFromXml)
        {
            return GetDateTimeFromXml(long.Parse(dateTimeFromXml));
        }
    }
}
