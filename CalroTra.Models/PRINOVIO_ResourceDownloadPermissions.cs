/*
 * Serializable row tying a resource id to a user class id, name and type, with an int mark and a
 * time window.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ResourceDownloadPermissions (表 PRINOVIO_ResourceDownloadPermissions)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ResourceDownloadPermissions
    {
        public string DownPerm_ID { get; set; }
        public string Resource_ID { get; set; }
        public string DPuserClassID { get; set; }
        public string DUserClassName { get; set; }
        public string DUserClassType { get; set; }
        public int Deletemark { get; set; }
        /// <summary>
        /// Both limits are non-nullable, and no ordering between them is checked.
        /// </summary>
        public DateTime DPTimeLimit_Start { get; set; }
        public DateTime DPTimeLimit_End { get; set; }
    }
}
