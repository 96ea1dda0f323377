/*
 * Serializable entity for table PRINOVIO_StuReview with properties only: a review with an int
 * Score and text, tied to a Teacher_ID and a LiveTelecast_ID, with a creation date and DeleteMark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_StuReview (表 PRINOVIO_StuReview)
    /// </summary>
    [Serializable]
    public class PRINOVIO_StuReview
    {
        public string StuReview_ID { get; set; }
        public string Teacher_ID { get; set; }
        public string LiveTelecast_ID { get; set; }
        public DateTime CreateDate { get; set; }
        public int Score { get; set; }
        public string Review { get; set; }
        public int DeleteMark { get; set; }
    }
}
