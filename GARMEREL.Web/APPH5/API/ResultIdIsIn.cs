/*
 * Generic two-field result for JSON output. The constructor only stores resultid and isin, whose
 * types the caller chooses.
 */
using System;

namespace GARMEREL.Web.APPH5.API
{
    /// <summary>
    /// 考试介绍返回: 最近一次成绩编号 + 是否已用完考试次数(1 是 0 否)
    /// </summary>
    public class ResultIdIsIn<TResultId, TIsIn>
    {
        public ResultIdIsIn(TResultId resultid, TIsIn isin)
        {
            this.resultid = resultid;
            this.isin = isin;
        }
        public TResultId resultid { get; set; }
        public TIsIn isin { get; set; }
    }
}
