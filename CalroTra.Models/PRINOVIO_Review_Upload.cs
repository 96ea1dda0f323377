/*
 * Serializable entity for table PRINOVIO_Review_Upload with no logic: one uploaded item's URL,
 * name, date and uploader, plus int DeleteMark and InFinals values. Its RWorksAttribute_id has the
 * same name as a property of PRINOVIO_Review_WA.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Review_Upload (表 PRINOVIO_Review_Upload)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Review_Upload
    {
        public string PRINOVIO_Review_UploadID { get; set; }
        public string RWorksAttribute_id { get; set; }
        public string PRINOVIO_Review_UploadURL { get; set; }
        public string PRINOVIO_Review_UploadNmae { get; set; }
        public DateTime PRINOVIO_Review_UploadDate { get; set; }
        public string PRINOVIO_Review_UploadUser { get; set; }
        public string PRINOVIO_Review_UploadUserID { get; set; }
        /// <summary>
        /// Virtualdelete in RM_System_Dal sets a DeleteMark column to 0, and the shown queries on
        /// other tables keep only rows where it is 1.
        /// </summary>
        public int DeleteMark { get; set; }
        public int InFinals { get; set; }
        public string PRINOVIO_Review_Name { get; set; }
        public string PRINOVIO_Review_ID { get; set; }
    }
}
