/*
 * Serializable record for one Jb_resultexam row. It holds ZbNum and JbNum as ints beside four
 * string fields ending in NumStr, three of which sit next to a matching Info string. Nothing here
 * ties the int and string forms together.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Jb_resultexam (表 Jb_resultexam)
    /// </summary>
    [Serializable]
    public class Jb_resultexam
    {
        public string Result_Id { get; set; }
        public string Resexam_id { get; set; }
        public int ZbNum { get; set; }
        public int JbNum { get; set; }
        public string JbNumStr { get; set; }
        public string WzNumStr { get; set; }
        public string WzInfo { get; set; }
        public string BzNumStr { get; set; }
        public string BzInfo { get; set; }
        public string CbNumStr { get; set; }
        public string CbInfo { get; set; }
        public DateTime Result_CreateDate { get; set; }
        public int DeleteMark { get; set; }
        /// <summary>
        /// ExamNum is a string, so ordering it numerically needs parsing: compared as text, "10"
        /// sorts before "9".
        /// </summary>
        public string ExamNum { get; set; }
        public string BzProp { get; set; }
    }
}
