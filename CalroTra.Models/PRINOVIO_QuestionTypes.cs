/*
 * Serializable question type record with a string id, a name, a sort code, a creation date, a
 * creator name, a description and a mark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_QuestionTypes (表 PRINOVIO_QuestionTypes)
    /// </summary>
    [Serializable]
    public class PRINOVIO_QuestionTypes
    {
        /// <summary>
        /// This is a string id, while PRINOVIO_ExamRandom holds ExamRandom_QtId as an int.
        /// </summary>
        public string QuestionTypes_QtId { get; set; }
        public string QuestionTypes_Name { get; set; }
        public int QuestionTypes_SortCode { get; set; }
        public DateTime QuestionTypes_Craete { get; set; }
        public string QuestionTypes_CreateMemberName { get; set; }
        public string QuestionTypes_Discription { get; set; }
        public int DeleteMark { get; set; }
    }
}
