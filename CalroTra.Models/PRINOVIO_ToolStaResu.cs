/*
 * Holds one PRINOVIO_ToolStaResu row as read and written by ADOTKS_ToolStaResu, which stores the
 * counts, rates and averages without computing them.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ToolStaResu (表 PRINOVIO_ToolStaResu)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ToolStaResu
    {
        public string ToolStaResu_Subject { get; set; }
        public string ToolStaResu_SubjectTeacher { get; set; }
        public string ToolStaResu_ClassName { get; set; }
        public int ToolStaResu_Count { get; set; }
        public double ToolStaResu_SumScore { get; set; }
        public double ToolStaResu_AvgScore { get; set; }
        public int ToolStaResu_PassCount { get; set; }
        public double ToolStaResu_PassRate { get; set; }
        public int ToolStaResu_GoodCount { get; set; }
        public double ToolStaResu_GoodRate { get; set; }
        public int ToolStaResu_ExcellenceCount { get; set; }
        /// <summary>
        /// The double underscore matches the column, placeholder and parameter names in the DAL.
        /// </summary>
        public double ToolStaResu__ExcellenceRate { get; set; }
        public int ToolStaResu_BestGoodCount { get; set; }
        public double ToolStaResu_BestGoodRate { get; set; }
        /// <summary>
        /// Holds the exam code id, except on objects from the unpaged GetList, where it carries
        /// ToolExamCode_Name.
        /// </summary>
        public string ToolStaResu_ExamCode_Id { get; set; }
        public string ToolStaResu_Id { get; set; }
    }
}
