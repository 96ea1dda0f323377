/*
 * Serializable row recording an int amount for a user, together with the operating user, an
 * explanation, a date and a CSID.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Integra (表 PRINOVIO_Integra)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Integra
    {
        public string Integra_ID { get; set; }
        public DateTime Integra_date { get; set; }
        public string User_ID { get; set; }
        public string User_Name { get; set; }
        /// <summary>
        /// Integra is an unrestricted int, so negative values fit.
        /// </summary>
        public int Integra { get; set; }
        public string IntegraExplain { get; set; }
        public string OperUserID { get; set; }
        public string OperUserName { get; set; }
        public int DeleteMark { get; set; }
        public string CSID { get; set; }
    }
}
