/*
 * Serializable data holder for one PRINOVIO_QAType row, with properties named after the columns
 * that ADOTKS_QAType reads and writes.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_QAType (表 PRINOVIO_QAType)
    /// </summary>
    [Serializable]
    public class PRINOVIO_QAType
    {
        public string QAType_Id { get; set; }
        public string QAType_Name { get; set; }
        public string QAType_PrantId { get; set; }
        public string QAType_Explain { get; set; }
        public int QAType_Order { get; set; }
        public int DeleteMark { get; set; }
    }
}
