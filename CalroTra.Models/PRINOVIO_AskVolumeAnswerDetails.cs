/*
 * Serializable answer row with a user, a date, a phone and an int mark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_AskVolumeAnswerDetails (表 PRINOVIO_AskVolumeAnswerDetails)
    /// </summary>
    [Serializable]
    public class PRINOVIO_AskVolumeAnswerDetails
    {
        public string Details_ID { get; set; }
        /// <summary>
        /// This string property shares its name with the PRINOVIO_AskVolume class, so code inside
        /// this class that means the type must qualify it.
        /// </summary>
        public string PRINOVIO_AskVolume { get; set; }
        public string Details_UserName { get; set; }
        public DateTime Details_CreateDate { get; set; }
        public string Details_Max { get; set; }
        public int Deletemark { get; set; }
        public string Details_Phone { get; set; }
    }
}
