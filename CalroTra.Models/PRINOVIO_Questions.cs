/*
 * Serializable question record holding the title, the answer, up to ten option strings, scoring
 * and statistics fields, and an attached question-type object. It stores values only: accuracy,
 * counts and scores are set by callers, not derived here. ExamDetail_Fen and Reply mirror names on
 * PRINOVIO_ExamDetail, and CoursewareType_CtName mirrors a name on PRINOVIO_CoursewareType.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Questions (表 PRINOVIO_Questions)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Questions
    {
        public string Questions_Id { get; set; }
        public string Questions_Title { get; set; }
        public string Questions_Answer { get; set; }
        public int Questions_Level { get; set; }
        public string Questions_ReferencePoint { get; set; }
        public string Questions_Discription { get; set; }
        /// <summary>
        /// This is declared float, while the ExamDetail_Fen score below is an int.
        /// </summary>
        public float Questions_DefaultScore { get; set; }
        public string Questions_SourceToMember { get; set; }
        public DateTime Questions_SourceToDate { get; set; }
        /// <summary>
        /// Options one through ten are separate strings, and unused options stay null unless set.
        /// </summary>
        public string Questions_OptionOne { get; set; }
        public string Questions_OptionTwo { get; set; }
        public string Questions_OptionThree { get; set; }
        public string Questions_OptionFour { get; set; }
        public string Questions_OptionFive { get; set; }
        public string Questions_OptionSix { get; set; }
        public string Questions_OptionSeven { get; set; }
        public string Questions_OptionEight { get; set; }
        public string Questions_OptionNine { get; set; }
        public string Questions_OptionTen { get; set; }
        public int Questions_Count { get; set; }
        /// <summary>
        /// Unlike Questions_SourceToDate, this date is held as a string.
        /// </summary>
        public string Questions_LastUpdateDate { get; set; }
        public string Questions_LastUpdateMember { get; set; }
        public int DeleteMark { get; set; }
        public string Questions_QtId { get; set; }
        public string Questions_FID { get; set; }
        public int Questions_Time { get; set; }
        public int Questions_status { get; set; }
        public string Questions_Tags { get; set; }
        public int Questions_Wrong { get; set; }
        public int Questions_Yes { get; set; }
        public string CoursewareType_CtName { get; set; }
        public int ExamDetail_Fen { get; set; }
        public string Reply { get; set; }
        /// <summary>
        /// This is null until assigned, and nothing here keeps it in sync with the Questions_QtId
        /// string.
        /// </summary>
        public PRINOVIO_QuestionTypes PRINOVIO_QuestionTypes { get; set; }
        public double Questions_accuracy { get; set; }
        public int Questions_qCount { get; set; }
    }
}
