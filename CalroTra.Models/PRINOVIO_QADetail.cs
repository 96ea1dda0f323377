/*
 * Serializable reply row whose QA_ID shares its name and string type with PRINOVIO_QA.QA_ID, plus
 * content, a user, a date and a count.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_QADetail (表 PRINOVIO_QADetail)
    /// </summary>
    [Serializable]
    public class PRINOVIO_QADetail
    {
        public string QADetail_Id { get; set; }
        public string QA_ID { get; set; }
        public string QADetail_Content { get; set; }
        public string QADetail_Take { get; set; }
        public string QADetail_UserId { get; set; }
        public string QADetail_UserName { get; set; }
        public DateTime QADetail_CrateDate { get; set; }
        public string QADetail_Explain { get; set; }
        public int DeleteMark { get; set; }
        /// <summary>
        /// QAdetail_CrateCount uses different casing from the QADetail_ prefix above, and it is
        /// only stored.
        /// </summary>
        public int QAdetail_CrateCount { get; set; }
    }
}
