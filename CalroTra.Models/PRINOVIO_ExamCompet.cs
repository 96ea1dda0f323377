/*
 * Serializable exam competition record with a name, a description, planned dates, a state, an
 * owner, user counts, an exam id and a sort index; it computes nothing.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExamCompet (表 PRINOVIO_ExamCompet)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamCompet
    {
        public string ExamCompet_Id { get; set; }
        public string ExamCompet_Name { get; set; }
        public string ExamCompet_Description { get; set; }
        public DateTime ExamCompet_PlanDate { get; set; }
        public DateTime ExamCompet_PlanStart { get; set; }
        public DateTime ExamCompet_PlanEnd { get; set; }
        public int ExamCompet_State { get; set; }
        public string ExamCompet_UserId { get; set; }
        public string ExamCompet_Username { get; set; }
        /// <summary>
        /// The three user counts are independent ints, and nothing keeps ExamCompet_EndUserCount at
        /// or below ExamCompet_SumUserCount or ExamCompet_MaxUserCount.
        /// </summary>
        public int ExamCompet_SumUserCount { get; set; }
        public int ExamCompet_EndUserCount { get; set; }
        public string ExamCompet_ExamId { get; set; }
        public int DeleteMark { get; set; }
        public string Exam_Plan_ExamName { get; set; }
        /// <summary>
        /// This is a string here, whereas PRINOVIO_ExamPlan declares ExamPlan_XueFen as an int.
        /// </summary>
        public string ExamCompet_XueFen { get; set; }
        public int SortIndex { get; set; }
        public int ExamCompet_MaxUserCount { get; set; }
    }
}
