using System;

namespace RM.Common.DotNetCode
{
    /// <summary>
    /// 常用小工具
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// 新的 GUID 字符串 (小写, 带连字符, 36 位), 用作各表的主键
        /// </summary>
        public static string GetGuid
        {
            // "D" format, and every read returns a new value.
            get { return Guid.NewGuid().ToString(); }
        }
    }
}
