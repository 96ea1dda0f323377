using System.Text.RegularExpressions;

namespace RM.Common.DotNetData
{
    /// <summary>
    /// 字符串小工具
    /// </summary>
    public static class StringStatic
    {
        /// <summary>
        /// 截取前 length 个字符, 超长时末尾加 "..."
        /// </summary>
        public static string CutString(string text, int length)
        {
            if (string.IsNullOrEmpty(text) || length <= 0 || text.Length <= length)
            {
                return text ?? "";
            }
            return text.Substring(0, length) + "...";
        }

        /// <summary>
        /// 客户端传来的查询条件是否只是 " and 列 比较 值" 的并列 (值为 '...' 文字或数字), 没有别的 SQL; 空条件也算
        /// </summary>
        public static bool IsPlainWhere(string where)
        {
            return Regex.IsMatch(where ?? "", @"^(\s*and\s+[\w\.\[\]]+\s*(=|<>|>=|<=|>|<|like)\s*(N?'([^']|'')*'|-?\d+(\.\d+)?))*\s*$", RegexOptions.IgnoreCase);
        }
    }
}
