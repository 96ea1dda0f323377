using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Mall_NewType (表 Mall_NewType)
    /// </summary>
    [Serializable]
    public class Mall_NewType
    {
        /// <summary>
        /// T_FID is a string while T_ID is an int, so comparing them needs conversion.
        /// </summary>
        public string T_FID { get; set; }
        public string T_TypeName { get; set; }
        public int T_ID { get; set; }
    }
}
