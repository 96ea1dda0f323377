/*
 * Serializable rule row linking string exam and type ids to int count, proportion, level and type
 * values.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExamRandom (表 PRINOVIO_ExamRandom)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamRandom
    {
        public string ExamRandom_Id { get; set; }
        public string ExamRandom_ExamId { get; set; }
        public string ExamRandom_TypeId { get; set; }
        public int ExamRandom_QueCount { get; set; }
        public int ExamRandom_Proportion { get; set; }
        public int DeleteMark { get; set; }
        /// <summary>
        /// ExamRandom_QtId is an int, while QuestionTypes_QtId and Questions_QtId are strings.
        /// </summary>
        public int ExamRandom_QtId { get; set; }
        public int ExamRandom_Lv { get; set; }
    }
}
