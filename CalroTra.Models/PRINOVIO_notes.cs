/*
 * Serializable entity for table PRINOVIO_notes with properties only: a note with author id and
 * name, courseware ids, answer text, an image path and a play-time position.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_notes (表 PRINOVIO_notes)
    /// </summary>
    [Serializable]
    public class PRINOVIO_notes
    {
        public string Notes_ItId { get; set; }
        public DateTime Notes_Datetime { get; set; }
        public string Notes_CsId { get; set; }
        public string Notes_AnswerId { get; set; }
        public string Notes_AnswerName { get; set; }
        public int DeleteMark { get; set; }
        public string Shares_AnswerContext { get; set; }
        /// <summary>
        /// PlayTime is a float, unlike the string, int and DateTime properties around it.
        /// </summary>
        public float PlayTime { get; set; }
        public string CoursewareDetail_CdId { get; set; }
        public string Notes_ImgPath { get; set; }
    }
}
