/*
 * Serializable record for one Jb_info row, linked to Jb_Currency only through the shared
 * Currency_id string.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Jb_info (表 Jb_info)
    /// </summary>
    [Serializable]
    public class Jb_info
    {
        public string Info_id { get; set; }
        public string Info_Num { get; set; }
        public string Currency_id { get; set; }
        public int DeleteMark { get; set; }
    }
}
