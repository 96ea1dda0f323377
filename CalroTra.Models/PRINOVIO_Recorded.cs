/*
 * Holds one PRINOVIO_Recorded row; UserId maps to the userId column, and GetByKey and GetAll in
 * the data class return only rows whose Deletemark is 1.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Recorded (表 PRINOVIO_Recorded)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Recorded
    {
        public string Recorded_Id { get; set; }
        public string LiveTelecast_Id { get; set; }
        public string Recorded_url { get; set; }
        public string UserId { get; set; }
        public DateTime Recorded_AddDate { get; set; }
        public int Recorded_type { get; set; }
        public int Deletemark { get; set; }
    }
}
