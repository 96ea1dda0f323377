/*
 * Holds one Base_AppendProduct row as a serializable record with no behaviour. Every member is an
 * auto-property, so strings start as null, the int and double fields start at 0 and the two
 * DateTime fields start at DateTime.MinValue until a caller sets them.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Base_AppendProduct (表 Base_AppendProduct)
    /// </summary>
    [Serializable]
    public class Base_AppendProduct
    {
        public string AppendProduct_ID { get; set; }
        public string AppendProduct_Name { get; set; }
        public string AppendProduct_Specialty { get; set; }
        public string AppendProduct_Type { get; set; }
        public int AppendProduct_ClassCount { get; set; }
        public string AppendProduct_Photo { get; set; }
        public string AppendProduct_TeacherName { get; set; }
        public string AppendProduct_TeacherID { get; set; }
        public string AppendProduct_Discription { get; set; }
        public DateTime AppendProduct_EndTime { get; set; }
        /// <summary>
        /// The price is a double, so sums can pick up binary rounding; for example 0.1 + 0.2 gives
        /// 0.30000000000000004, and totals may need rounding before display.
        /// </summary>
        public double AppendProduct_Price { get; set; }
        public string AppendProduct_Recommended { get; set; }
        public string AppendProduct_Unit { get; set; }
        public int AppendProduct_GlanceCount { get; set; }
        public int AppendProduct_GoodCount { get; set; }
        public int AppendProduct_BuyCount { get; set; }
        public DateTime AppendProduct_CreateDate { get; set; }
        public string AppendProduct_City { get; set; }
        public string AppendProduct_Dispatching { get; set; }
        public int Deletemark { get; set; }
        public string AppendProduct_Url { get; set; }
        /// <summary>
        /// This property uses the Base_AppendProduct_ prefix rather than the AppendProduct_ prefix
        /// of its siblings, and it must be referenced exactly as spelled.
        /// </summary>
        public double Base_AppendProduct_OldPrice { get; set; }
        public string TypeName { get; set; }
    }
}
