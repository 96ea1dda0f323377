/*
 * Serializable data holder whose properties mirror the PRINOVIO_CoursewareScript columns that
 * ADOTKS_CoursewareScript writes and maps back.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_CoursewareScript (表 PRINOVIO_CoursewareScript)
    /// </summary>
    [Serializable]
    public class PRINOVIO_CoursewareScript
    {
        public string Script_ID { get; set; }
        public string Script_CSID { get; set; }
        public string Script_CS_ID { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an object whose Script_Time was never set carries
        /// DateTime.MinValue into the insert.
        /// </summary>
        public DateTime Script_Time { get; set; }
        public string Script_Title { get; set; }
        public string Script_Type { get; set; }
        public string Script_path { get; set; }
        public string Script_Content { get; set; }
        public string Script_function { get; set; }
        public string Script_PranterID { get; set; }
    }
}
