/*
 * Serializable exam type record with an id, a name, a description, a timestamp and an int mark;
 * ExamTypeDatetime reads DateTime.MinValue when unset.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExamType (表 PRINOVIO_ExamType)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamType
    {
        public string ExamTypeId { get; set; }
        public string ExamTypeName { get; set; }
        public string ExamTypeDiscription { get; set; }
        public DateTime ExamTypeDatetime { get; set; }
        public int DeleteMark { get; set; }
    }
}
