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
            // Null returns "". A length of 0 or less returns the text unchanged. For example,
            // ("abcdef", 3) gives "abc...", so the result can be up to length + 3 characters.
            if (string.IsNullOrEmpty(text) || length <= 0 || text.Length <= length)
            {
                return text ?? "";
            }
            return text.Substring(0, length) + "...";
        }
    }
}
