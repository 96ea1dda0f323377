/*
 * Serializable rule row for an exam id whose scale, fixation, no-repeat and appear settings are
 * all held as strings.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExamRandomRule (表 PRINOVIO_ExamRandomRule)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamRandomRule
    {
        public string ExamRandomRule_ID { get; set; }
        public string ExamRandomRule_ExamID { get; set; }
        /// <summary>
        /// Because these values are strings, any numeric or boolean reading of them is done by
        /// callers, not here.
        /// </summary>
        public string ExamRandomRule_Scale { get; set; }
        public string ExamRandomRule_ScaleValue { get; set; }
        public string ExamRandomRule_Fixation { get; set; }
        public string ExamRandomRule_FixRelation { get; set; }
        public string ExamRandomRule_FixationValue { get; set; }
        public string ExamRandomRule_Norepeat { get; set; }
        public string ExamRandomRule_IsAppear { get; set; }
        public int DeleteMark { get; set; }
        public string Remark { get; set; }
    }
}
