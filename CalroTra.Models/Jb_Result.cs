/*
 * Serializable record for one Jb_Result row; Result_IsThrough is stored next to Result_SumScore
 * rather than derived from it, so the two agree only if the writer keeps them so.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Jb_Result (表 Jb_Result)
    /// </summary>
    [Serializable]
    public class Jb_Result
    {
        public string Result_Id { get; set; }
        public int Result_SumScore { get; set; }
        public int Result_IsThrough { get; set; }
        public DateTime Result_CreateDate { get; set; }
        public string Result_ResultToMember { get; set; }
        public string Result_ToUserName { get; set; }
        public int DeleteMark { get; set; }
    }
}
