/*
 * Serializable news record carrying text fields, a date and several int fields, with no behavior
 * of its own.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Mall_News (表 Mall_News)
    /// </summary>
    [Serializable]
    public class Mall_News
    {
        public string N_title { get; set; }
        public string N_cantent { get; set; }
        /// <summary>
        /// N_date is a non-nullable DateTime, so an unset value reads DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime N_date { get; set; }
        public string N_Author { get; set; }
        public string N_Source { get; set; }
        public int N_Number { get; set; }
        public int N_type { get; set; }
        public string N_p { get; set; }
        public string N_pman { get; set; }
        public string N_fj { get; set; }
        public int DeleteMark { get; set; }
        public string url { get; set; }
        public int N_ID { get; set; }
    }
}
