/*
 * Serializable record with a name, a time window, an owner, two password strings, display texts
 * and a count; it performs no validation.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_AskVolume (表 PRINOVIO_AskVolume)
    /// </summary>
    [Serializable]
    public class PRINOVIO_AskVolume
    {
        public string AskVolume_ID { get; set; }
        public string AskVolume_Name { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime AskVolume_Start { get; set; }
        /// <summary>
        /// Nothing requires AskVolume_End to fall after AskVolume_Start, and both default to
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime AskVolume_End { get; set; }
        public string AskVolume_UserName { get; set; }
        public string AskVolume_UserID { get; set; }
        public string AskVolume_OpenPwd { get; set; }
        public string AskVolume_Pwd { get; set; }
        public string AskVolume_Dis { get; set; }
        public string AskVolume_BtnDis { get; set; }
        public int AskVolume_Count { get; set; }
    }
}
