/*
 * Serializable record for one Finance_Order row. All money fields are doubles and no member
 * derives one from another, so any agreement between Order_Together, Order_Discount, Order_Pay and
 * the rest is up to the code that fills the object.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Finance_Order (表 Finance_Order)
    /// </summary>
    [Serializable]
    public class Finance_Order
    {
        public string Order_ID { get; set; }
        public string Order_MemberID { get; set; }
        public string Order_UserID { get; set; }
        public string Order_UserName { get; set; }
        public DateTime Order_Date { get; set; }
        public double Order_Together { get; set; }
        public double Order_Discount { get; set; }
        public double Order_Preferential { get; set; }
        public double Order_Pay { get; set; }
        public double Order_Cash { get; set; }
        public double Order_POS { get; set; }
        public string Order_VIP { get; set; }
        public double Order_SmallChange { get; set; }
        /// <summary>
        /// Order_Complete is a plain int whose range the class does not restrict; it is 0 until
        /// set.
        /// </summary>
        public int Order_Complete { get; set; }
        public string Register_ID { get; set; }
        public int DeleteMark { get; set; }
        public double Order_Net { get; set; }
        public string Order_Address { get; set; }
        public string Order_Phone { get; set; }
    }
}
