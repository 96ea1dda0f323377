/*
 * Serializable entity for table PRINOVIO_ToolClassResult that holds counts and scores for one
 * class. It has no logic, so whatever loads or builds it must fill every value.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ToolClassResult (表 PRINOVIO_ToolClassResult)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ToolClassResult
    {
        public string ToolClassResult_Id { get; set; }
        public string ToolClassResult_Class { get; set; }
        public int ToolClassResult_Count { get; set; }
        public double ToolClassResult_SumScore { get; set; }
        /// <summary>
        /// The average and all rates are strings, while the counts are ints and the sum is a
        /// double. They arrive already formatted and have to be parsed before any arithmetic.
        /// </summary>
        public string ToolClassResult_AvgScore { get; set; }
        public int ToolClassResult_PassCount { get; set; }
        public string ToolClassResult_PassRate { get; set; }
        public int ToolClassResult_GoodCount { get; set; }
        public string ToolClassResult_GoodRate { get; set; }
        public int ToolClassResult_FineCount { get; set; }
        public string ToolClassResult_FineRate { get; set; }
        public int ToolClassResult_BestCount { get; set; }
        public string ToolClassResult_BestRate { get; set; }
        public string ToolClassResult_TeacherScore { get; set; }
        public string ToolClassResult_Teacher { get; set; }
        public int ToolClassResult_Nums { get; set; }
        public string ToolClassResult_ExamCode_Id { get; set; }
    }
}
