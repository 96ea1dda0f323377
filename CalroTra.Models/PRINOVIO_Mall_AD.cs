/*
 * Serializable advertisement record with an image path, size text, an end time, an order, a visit
 * count, an explanation and a link.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Mall_AD (表 PRINOVIO_Mall_AD)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Mall_AD
    {
        public string AD_ID { get; set; }
        public string AD_PhotoPath { get; set; }
        public string AD_Size { get; set; }
        public int DeleteMark { get; set; }
        public DateTime AD_EndTime { get; set; }
        public int AD_Order { get; set; }
        /// <summary>
        /// AD_VisitCount is a stored int; nothing here increments it.
        /// </summary>
        public int AD_VisitCount { get; set; }
        public string AD_Explain { get; set; }
        public string AD_Href { get; set; }
    }
}
