using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Jb_Currency (表 Jb_Currency)
    /// </summary>
    [Serializable]
    public class Jb_Currency
    {
        /// <summary>
        /// Currency_id has the same name and type as Jb_info.Currency_id.
        /// </summary>
        public string Currency_id { get; set; }
        public string Currency_name { get; set; }
        public int DeleteMark { get; set; }
    }
}
