/*
 * Generic JSON result that pairs a page count with one page of items. The constructor only stores
 * the two values.
 */
using System;

namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// 题目分页查询返回的 JSON: 总页数 + 本页题目 (GetQuestionList.ashx)
    /// </summary>
    public class PageCountList<TPageCount, TList>
    {
        public PageCountList(TPageCount pageCount, TList list)
        {
            this.pageCount = pageCount;
            this.list = list;
        }
        public TPageCount pageCount { get; set; }
        public TList list { get; set; }
    }
}
