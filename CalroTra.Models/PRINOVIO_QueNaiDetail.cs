/*
 * Serializable response row holding ten int option values alongside question, user, IP and
 * left-record ids, plus one string answer.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_QueNaiDetail (表 PRINOVIO_QueNaiDetail)
    /// </summary>
    [Serializable]
    public class PRINOVIO_QueNaiDetail
    {
        public string PRINOVIO_QueNaiDetail_Id { get; set; }
        public string PRINOVIO_QueNaiDetail_QuestionsId { get; set; }
        public string PRINOVIO_QueNaiDetail_UserName { get; set; }
        public string PRINOVIO_QueNaiDetail_UserId { get; set; }
        public string PRINOVIO_QueNaiDetail_IP { get; set; }
        /// <summary>
        /// These ten ints share their names with the ten string options of PRINOVIO_Questions, but
        /// the types differ, so values cannot be copied across directly.
        /// </summary>
        public int Questions_OptionOne { get; set; }
        public int Questions_OptionTwo { get; set; }
        public int Questions_OptionThree { get; set; }
        public int Questions_OptionFour { get; set; }
        public int Questions_OptionFive { get; set; }
        public int Questions_OptionSix { get; set; }
        public int Questions_OptionSeven { get; set; }
        public int Questions_OptionEight { get; set; }
        public int Questions_OptionNine { get; set; }
        public int Questions_OptionTen { get; set; }
        public string Questions_As { get; set; }
        /// <summary>
        /// This shares its name and string type with the id property of PRINOVIO_QueNaiLeft.
        /// </summary>
        public string PRINOVIO_QueNaiLeft_Id { get; set; }
    }
}
