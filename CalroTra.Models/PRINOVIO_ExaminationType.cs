/*
 * Serializable examination type record with a string id, a name and a description, an int sort
 * code and an int mark, with no logic.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ExaminationType (表 PRINOVIO_ExaminationType)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExaminationType
    {
        public string ExaminationType_EtId { get; set; }
        public string ExaminationType_Name { get; set; }
        public string ExaminationType_Discription { get; set; }
        public int ExaminationType_SortCode { get; set; }
        public int DeleteMark { get; set; }
    }
}
