/*
 * Holds one PRINOVIO_CustomGroup row; the insert and update in ADOTKS_CustomGroup write every
 * property except CustomGroup_Sort, CustomGroup_Organize and CustomGroup_FileResource.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_CustomGroup (表 PRINOVIO_CustomGroup)
    /// </summary>
    [Serializable]
    public class PRINOVIO_CustomGroup
    {
        public string CGID { get; set; }
        public string CGName { get; set; }
        public string Remark1 { get; set; }
        public string CGFID { get; set; }
        public string CGImg { get; set; }
        public string CGDescr { get; set; }
        /// <summary>
        /// GetAllTable orders by the matching column and treats a NULL there as 100.
        /// </summary>
        public int CustomGroup_Sort { get; set; }
        public string CustomGroup_Organize { get; set; }
        public string CustomGroup_FileResource { get; set; }
        public string Userid { get; set; }
        public DateTime CreateDate { get; set; }
        public string Remark2 { get; set; }
        public string Remark3 { get; set; }
        public int DeleteMark { get; set; }
    }
}
