/*
 * Serializable participant row tying a plan id to a user and a class, with an int exam state and
 * an int mark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExamCompetUsers (表 PRINOVIO_ExamCompetUsers)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamCompetUsers
    {
        public string ExamCompetUsers_Id { get; set; }
        public string ExamCompetUsers_PlanId { get; set; }
        public string ExamCompetUsers_UserName { get; set; }
        public string ExamCompetUsers_UserId { get; set; }
        public string ExamCompetUsers_UserClass { get; set; }
        public string ExamCompetUsers_ClassId { get; set; }
        public string ExamCompetUsers_ClassName { get; set; }
        /// <summary>
        /// ExamCompetUsers_ExamState is an int with no range defined here, and an unset value reads
        /// 0.
        /// </summary>
        public int ExamCompetUsers_ExamState { get; set; }
        public int DeleteMark { get; set; }
    }
}
