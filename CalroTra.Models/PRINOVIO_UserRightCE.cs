/*
 * Serializable entity for table PRINOVIO_UserRightCE that links a User_ID to a CEId. It has int
 * Status and Deletemark columns (with a lowercase m) and no logic.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_UserRightCE (表 PRINOVIO_UserRightCE)
    /// </summary>
    [Serializable]
    public class PRINOVIO_UserRightCE
    {
        public string URC_ID { get; set; }
        public string User_ID { get; set; }
        public string CEId { get; set; }
        public int Deletemark { get; set; }
        public int Status { get; set; }
    }
}
