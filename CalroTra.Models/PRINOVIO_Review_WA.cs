/*
 * Serializable entity for table PRINOVIO_Review_WA whose name, format and size are all strings,
 * with an int DeleteMark and no logic.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Review_WA (表 PRINOVIO_Review_WA)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Review_WA
    {
        public string RWorksAttribute_id { get; set; }
        public string RWorksAttribute_name { get; set; }
        public string RWorksAttribute_format { get; set; }
        public string RWorksAttribute_size { get; set; }
        public int DeleteMark { get; set; }
    }
}
