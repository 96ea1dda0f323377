/*
 * Holds one PRINOVIO_CertificateType row with the seven columns that ADOTKS_CertificateType
 * inserts, updates and selects.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_CertificateType (表 PRINOVIO_CertificateType)
    /// </summary>
    [Serializable]
    public class PRINOVIO_CertificateType
    {
        /// <summary>
        /// Set directly or recounted by ADOTKS_CertificateType.UpdateCount.
        /// </summary>
        public int CertificateType_Count { get; set; }
        public string CertificateType_Id { get; set; }
        public string CertificateType_ParentId { get; set; }
        public string CertificateType_Name { get; set; }
        public string CertificateType_LastCaName { get; set; }
        public string CertificateType_Discription { get; set; }
        /// <summary>
        /// The DAL readers return only rows where this is 1.
        /// </summary>
        public int DeleteMark { get; set; }
    }
}
