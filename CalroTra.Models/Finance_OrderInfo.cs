/*
 * Serializable record for one Finance_OrderInfo row, tied to its Finance_Order only by the
 * Order_ID string, with no object reference between the two.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Finance_OrderInfo (表 Finance_OrderInfo)
    /// </summary>
    [Serializable]
    public class Finance_OrderInfo
    {
        public int OrderInfo_ID { get; set; }
        public string Order_ID { get; set; }
        public string Product_ID { get; set; }
        public string Product_Name { get; set; }
        public string Product_Type { get; set; }
        public string Product_Unit { get; set; }
        public double Product_Price { get; set; }
        public int Product_Number { get; set; }
        /// <summary>
        /// Product_ZPrice is stored rather than computed from Product_Price and Product_Number, so
        /// it keeps whatever value the caller assigns.
        /// </summary>
        public double Product_ZPrice { get; set; }
        public string Product_Remarks { get; set; }
        public int DeleteMark { get; set; }
        public double Order_Postage { get; set; }
        public DateTime Order_EndTime { get; set; }
        public string Append_ProductID { get; set; }
    }
}
