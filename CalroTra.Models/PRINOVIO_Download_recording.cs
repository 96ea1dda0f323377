/*
 * Serializable record pairing a user id and name with another id and name, plus a creation time, a
 * user count and an int mark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Download_recording (表 PRINOVIO_Download_recording)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Download_recording
    {
        public string Down_ID { get; set; }
        public string Down_UserId { get; set; }
        public string Down_UserName { get; set; }
        public string Down_OtherID { get; set; }
        public string Down_OtherName { get; set; }
        public DateTime Down_CreatTime { get; set; }
        /// <summary>
        /// Down_UserCount is only stored; nothing here increments it.
        /// </summary>
        public int Down_UserCount { get; set; }
        public int Deletemark { get; set; }
    }
}
