/*
 * Holds one shop item as a plain serializable record: identity, name, unit, description, type
 * link, photo, creation time, price, delete flag, delivery mode, seller city, sales count and
 * sales total. Every member is a private field behind a get/set property with no validation, so
 * any value a caller assigns is kept as is, including null or codes outside the listed ones. Unset
 * fields keep the language defaults: null strings, zero numbers, and DateTime.MinValue for the
 * creation time.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// Runtime serialization records the private field names, so renaming a field changes the
    /// serialized form even when the property name stays the same.
    /// </summary>
    [Serializable]
    public class Base_AppendShopWare
    {
        private string shopWare_ID;
        /// <summary>
        /// 关联ShopWare表中的ID
        /// </summary>
        public string ShopWare_ID
        {
            get { return shopWare_ID; }
            set { shopWare_ID = value; }
        }
        private string shopWare_Name;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ShopWare_Name
        {
            get { return shopWare_Name; }
            set { shopWare_Name = value; }
        }
        private string shopWare_Unit;
        /// <summary>
        /// 计量单位
        /// </summary>
        public string ShopWare_Unit
        {
            get { return shopWare_Unit; }
            set { shopWare_Unit = value; }
        }
        private string shopWare_Discription;
        /// <summary>
        /// 说明备注
        /// </summary>
        public string ShopWare_Discription
        {
            get { return shopWare_Discription; }
            set { shopWare_Discription = value; }
        }
        private string shopWare_Type;
        /// <summary>
        /// 关联类型表的Type_Id
        /// </summary>
        public string ShopWare_Type
        {
            get { return shopWare_Type; }
            set { shopWare_Type = value; }
        }
        private string shopWare_Photo;
        /// <summary>
        /// 商城展示照片
        /// </summary>
        public string ShopWare_Photo
        {
            get { return shopWare_Photo; }
            set { shopWare_Photo = value; }
        }
        private DateTime shopWare_CreateDate;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime ShopWare_CreateDate
        {
            get { return shopWare_CreateDate; }
            set { shopWare_CreateDate = value; }
        }
        /// <summary>
        /// Price is a double, so decimal amounts carry binary rounding; for example, 0.1 + 0.2
        /// yields 0.30000000000000004.
        /// </summary>
        private Double shopWare_Price;
        /// <summary>
        /// 现时售价
        /// </summary>
        public Double ShopWare_Price
        {
            get { return shopWare_Price; }
            set { shopWare_Price = value; }
        }
        /// <summary>
        /// A new instance starts at 0, which the comment below lists as the invalid state, so a
        /// caller has to set 1 for a live record.
        /// </summary>
        private int deletemark;
        /// <summary>
        /// 删除标示【无效无记录】
        ///[删除标示:0-无效,1-有效]
        /// </summary>
        public int Deletemark
        {
            get { return deletemark; }
            set { deletemark = value; }
        }
        /// <summary>
        /// The property accepts any int and nothing limits it to the listed codes, which skip 3, 7
        /// and 8.
        /// </summary>
        private int shopWare_Dispatching;
        /// <summary>
        /// 配送方式【参照关联关系表】
        ///卖家设定商品的配送方式 
        ///0-仅支持线下交货 
        ///1-邮政配送 
        ///2-全场包邮 
        ///4-同城配送 
        ///5-仅全国包邮 
        ///6-仅同城包邮 
        ///9-自提
        /// </summary>
        public int ShopWare_Dispatching
        {
            get { return shopWare_Dispatching; }
            set { shopWare_Dispatching = value; }
        }
        private string shopWare_City;
        /// <summary>
        /// 卖家城市
        /// </summary>
        public string ShopWare_City
        {
            get { return shopWare_City; }
            set { shopWare_City = value; }
        }
        /// <summary>
        /// Count and Cmoney are strings, so they hold whatever text a caller supplies and need
        /// parsing before any arithmetic.
        /// </summary>
        private string count;
        /// <summary>
        /// 销售数量
        /// </summary>
        public string Count
        {
            get { return count; }
            set { count = value; }
        }
        private string cmoney;
        /// <summary>
        /// 销售总额
        /// </summary>
        public string Cmoney
        {
            get { return cmoney; }
            set { cmoney = value; }
        }
    }
}
