/*
 * Serializable header row with an id, an exam id, a creation date, a user id and name, contact
 * strings and an int mark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_QueNaiLeft (表 PRINOVIO_QueNaiLeft)
    /// </summary>
    [Serializable]
    public class PRINOVIO_QueNaiLeft
    {
        public string PRINOVIO_QueNaiLeft_Id { get; set; }
        public string PRINOVIO_QueNaiLeft_ExamId { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so an unset value reads DateTime.MinValue.
        /// </summary>
        public DateTime PRINOVIO_QueNaiLeft_CreateDate { get; set; }
        public string PRINOVIO_QueNaiLeft_UserId { get; set; }
        public int Deletemark { get; set; }
        public string PRINOVIO_QueNaiLeft_UserName { get; set; }
        public string QQ { get; set; }
        public string Phone { get; set; }
    }
}
