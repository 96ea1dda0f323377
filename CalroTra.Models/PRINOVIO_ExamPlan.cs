/*
 * Serializable exam plan record with a name, descriptions, planned dates, a state, an owner, user
 * counts, an exam id, an int XueFen value and an attached paper object.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExamPlan (表 PRINOVIO_ExamPlan)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamPlan
    {
        public string ExamPlan_Id { get; set; }
        public string ExamPlan_Name { get; set; }
        public string ExamPlan_Description { get; set; }
        public string Exam_Plan_ExamName { get; set; }
        /// <summary>
        /// The three DateTime fields are non-nullable, and this class does not enforce any order
        /// among them.
        /// </summary>
        public DateTime ExamPlan_PlanDate { get; set; }
        public DateTime ExamPlan_PlanStart { get; set; }
        public DateTime ExamPlan_PlanEnd { get; set; }
        public int ExamPlan_State { get; set; }
        public string ExamPlan_UserId { get; set; }
        public string ExamPlan_Username { get; set; }
        public int ExamPlan_SumUserCount { get; set; }
        public int ExamPlan_EndUserCount { get; set; }
        public string ExamPlan_ExamId { get; set; }
        public int DeleteMark { get; set; }
        public int ExamPlan_XueFen { get; set; }
        /// <summary>
        /// This stays null until a caller assigns it; when set, binary serialization includes it in
        /// the object graph.
        /// </summary>
        public PRINOVIO_ExaminationPaper PRINOVIO_ExaminationPaper { get; set; }
    }
}
