/*
 * Serializable record for one Jb_ExaminationPaper row. Examination_PassScore and
 * Examination_SumScore are independent ints, so any rule between them is kept by the caller and
 * not by this class, such as a pass score of 60 not exceeding a total of 100.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Jb_ExaminationPaper (表 Jb_ExaminationPaper)
    /// </summary>
    [Serializable]
    public class Jb_ExaminationPaper
    {
        public string Examination_EpId { get; set; }
        public DateTime Examination_CreateDate { get; set; }
        public int Examination_PassScore { get; set; }
        public int Examination_SumScore { get; set; }
        public string Examination_Name { get; set; }
        public int DeleteMark { get; set; }
        public int Examination_QuestionDate { get; set; }
        public string Examination_Spell { get; set; }
        public string Examination_Discription { get; set; }
        public string Examination_UserName { get; set; }
        public string Examination_UserID { get; set; }
    }
}
