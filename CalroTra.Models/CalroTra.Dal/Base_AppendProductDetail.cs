/*
 * Holds one Base_AppendProductDetail row as five strings and an int Deletemark;
 * ADOBase_AppendProductDetail fills it, and its reads return only rows whose Deletemark is 1.
 */
using System;

namespace CalroTra.Dal
{
    /// <summary>
    /// 实体类 Base_AppendProductDetail (表 Base_AppendProductDetail)
    /// </summary>
    [Serializable]
    public class Base_AppendProductDetail
    {
        public string AppendProductDetail_ID { get; set; }
        public string AppendProduct_ID { get; set; }
        public string AppendProductDetail_OtherID { get; set; }
        public string AppendProductDetail_OtherName { get; set; }
        public string AppendProductDetail_Type { get; set; }
        public int Deletemark { get; set; }
    }
}
