/*
 * Serializable exam line with ids, a sort code, a type, a score, a reply string and two object
 * references that callers may attach.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExamDetail (表 PRINOVIO_ExamDetail)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamDetail
    {
        public string ExamDetail_Id { get; set; }
        public string ExamDetail_ExaminationId { get; set; }
        public string ExamDetail_QuestionsId { get; set; }
        public int ExamDetail_SortCode { get; set; }
        public string ExamDetail_ExamType { get; set; }
        public int DeleteMark { get; set; }
        public int ExamDetail_Fen { get; set; }
        /// <summary>
        /// The object references default to null, and each property shares the name of its type,
        /// which C# allows.
        /// </summary>
        public PRINOVIO_Questions PRINOVIO_Questions { get; set; }
        public string Reply { get; set; }
        public PRINOVIO_ExaminationPaper PRINOVIO_ExaminationPaper { get; set; }
    }
}
