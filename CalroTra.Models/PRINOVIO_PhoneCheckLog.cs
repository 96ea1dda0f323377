/*
 * Serializable log row with a user name, a creation date and a check id.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_PhoneCheckLog (表 PRINOVIO_PhoneCheckLog)
    /// </summary>
    [Serializable]
    public class PRINOVIO_PhoneCheckLog
    {
        public string ID { get; set; }
        public string UserName { get; set; }
        public DateTime Createdate { get; set; }
        public string CheckID { get; set; }
        /// <summary>
        /// The lower-case deletemark differs from DeleteMark in the other classes, and C# names are
        /// case-sensitive.
        /// </summary>
        public int deletemark { get; set; }
    }
}
