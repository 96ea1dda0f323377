/*
 * Holds RigCount and SumCount as ints; divide as double, since 3/4 yields 0 but 3.0/4 yields 0.75.
 */
using System;

namespace CalroTra.Models.Custom
{
    /// <summary>
    /// 考试个人数据中按课程类别统计的答对数与总数
    /// </summary>
    [Serializable]
    public class ExamType
    {
        public string TypeId { get; set; }
        public int RigCount { get; set; }
        public int SumCount { get; set; }
    }
}
