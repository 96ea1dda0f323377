/*
 * Serializable row with the same shape as the download permission row, but with VP-prefixed class
 * fields and time limits.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ResourceViewPermissions (表 PRINOVIO_ResourceViewPermissions)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ResourceViewPermissions
    {
        public string ViewPerm_ID { get; set; }
        public string Resource_ID { get; set; }
        public string VPuserClassID { get; set; }
        public string VPUserClassName { get; set; }
        public string VPUserClassType { get; set; }
        public int Deletemark { get; set; }
        /// <summary>
        /// Unset limits read DateTime.MinValue, and nothing checks that the start comes before the
        /// end.
        /// </summary>
        public DateTime VPTimeLimit_Start { get; set; }
        public DateTime VPTimeLimit_End { get; set; }
    }
}
