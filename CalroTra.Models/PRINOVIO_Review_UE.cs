/*
 * Serializable review entry with content, a string score, an int vote, a date, a user id and name,
 * and an int mark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Review_UE (表 PRINOVIO_Review_UE)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Review_UE
    {
        public string PRINOVIO_Review_UEID { get; set; }
        public string PRINOVIO_Review_UEContent { get; set; }
        /// <summary>
        /// The score is text while the vote is an int.
        /// </summary>
        public string PRINOVIO_Review_UEScore { get; set; }
        public int PRINOVIO_Review_UEVote { get; set; }
        public DateTime PRINOVIO_Review_UEDate { get; set; }
        public string User_ID { get; set; }
        public string User_Name { get; set; }
        public int DeleteMark { get; set; }
    }
}
