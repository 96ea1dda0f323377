/*
 * Holds one PRINOVIO_Review row: four DateTime fields, a User_ID with a separately stored
 * User_Name, and DeleteMark, where only the value 1 makes a row visible to ADOTKS_Review's reads.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Review (表 PRINOVIO_Review)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Review
    {
        public string PRINOVIO_Review_ID { get; set; }
        public string PRINOVIO_Review_Name { get; set; }
        public DateTime PRINOVIO_Review_date { get; set; }
        public DateTime PRINOVIO_Review_sudate { get; set; }
        public DateTime PRINOVIO_Review_eudate { get; set; }
        public string RWorksAttribute_id { get; set; }
        public DateTime PRINOVIO_Review_rdate { get; set; }
        public string PRINOVIO_Review_Description { get; set; }
        public string User_ID { get; set; }
        public string User_Name { get; set; }
        public int DeleteMark { get; set; }
    }
}
