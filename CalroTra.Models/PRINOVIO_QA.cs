/*
 * Serializable question record with a title, content, a type, an asker, a creation date, an
 * explanation, an addressed user, another linked id, and order and count values.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_QA (表 PRINOVIO_QA)
    /// </summary>
    [Serializable]
    public class PRINOVIO_QA
    {
        public string QA_ID { get; set; }
        public string QA_Title { get; set; }
        public string QA_Content { get; set; }
        public string QA_TypeId { get; set; }
        public string QA_TypeName { get; set; }
        public string QA_UserID { get; set; }
        public string QA_UserName { get; set; }
        public DateTime QA_CreateDate { get; set; }
        public string QA_Explain { get; set; }
        /// <summary>
        /// QA_Take is an int here, while PRINOVIO_QADetail declares QADetail_Take as a string.
        /// </summary>
        public int QA_Take { get; set; }
        public string QA_FaceUserName { get; set; }
        public string QA_FaceUserId { get; set; }
        public string QA_OtherId { get; set; }
        public string QA_OtherName { get; set; }
        /// <summary>
        /// QA_Order and QA_Count are stored ints; nothing here updates or sorts by them.
        /// </summary>
        public int QA_Order { get; set; }
        public int QA_Count { get; set; }
        public int DeleteMark { get; set; }
    }
}
