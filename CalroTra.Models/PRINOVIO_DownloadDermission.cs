/*
 * Serializable permission row of string ids, class name fields and two int values, holding data
 * only.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_DownloadDermission (表 PRINOVIO_DownloadDermission)
    /// </summary>
    [Serializable]
    public class PRINOVIO_DownloadDermission
    {
        public string DD_ID { get; set; }
        public string DD_CSID { get; set; }
        public string DD_AttachmentID { get; set; }
        public string DD_ClassID { get; set; }
        public int Deletemark { get; set; }
        /// <summary>
        /// DD_Type is an int with no range check, and an unset value reads 0.
        /// </summary>
        public int DD_Type { get; set; }
        public string DD_ClassName { get; set; }
        public string DD_Class { get; set; }
    }
}
