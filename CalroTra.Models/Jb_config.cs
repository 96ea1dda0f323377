/*
 * Serializable record for one Jb_config row; StartTime and EndTime are independent DateTimes, and
 * both read as DateTime.MinValue when unset.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Jb_config (表 Jb_config)
    /// </summary>
    [Serializable]
    public class Jb_config
    {
        public string Cid { get; set; }
        public int Exam_time { get; set; }
        public int ZbNum { get; set; }
        public int JbNum { get; set; }
        public int DeleteMark { get; set; }
        public string Con_Remarks { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
