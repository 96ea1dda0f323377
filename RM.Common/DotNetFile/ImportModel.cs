/*
 * Carries the outcome of a batch import or conversion back to a page: the success count, plus
 * lists of failed and converted files.
 */
using System.Collections.Generic;

namespace RM.Common.DotNetFile
{
    /// <summary>
    /// 批量导入 (转换) 文件的结果, 返回给页面
    /// </summary>
    public class ImportModel
    {
        public ImportModel(int count, IList<string> failList, IList<string> successList)
        {
            Count = count;
            // Null lists are replaced by empty ones, so readers can enumerate both lists without
            // null checks.
            FailList = failList ?? new List<string>();
            SuccessList = successList ?? new List<string>();
        }

        /// <summary>成功个数</summary>
        public int Count { get; set; }
        /// <summary>失败的文件及原因</summary>
        public IList<string> FailList { get; set; }
        /// <summary>成功转换的文件</summary>
        public IList<string> SuccessList { get; set; }
    }
}
