/*
 * Holds one Base_AppendProperty row as a serializable record with no logic. Most members are
 * strings, including the control length, maxlength, colspan and CreateDate, so any numeric or date
 * use of them needs parsing. Only SortCode is an int and only ModifyDate is a DateTime.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Base_AppendProperty (表 Base_AppendProperty)
    /// </summary>
    [Serializable]
    public class Base_AppendProperty
    {
        public string Property_ID { get; set; }
        public string Property_Function { get; set; }
        public string Property_FunctionUrl { get; set; }
        public string Property_Control_ID { get; set; }
        public string Property_Name { get; set; }
        public string Property_Control_Type { get; set; }
        public string Property_Control_DataSource { get; set; }
        public string Property_Control_Length { get; set; }
        public string Property_Control_Maxlength { get; set; }
        public string Property_Control_Style { get; set; }
        public string Property_Control_Validator { get; set; }
        public string Property_Colspan { get; set; }
        public string Property_Event { get; set; }
        public int SortCode { get; set; }
        /// <summary>
        /// DeleteMark is a string here, unlike the int DeleteMark on Base_UserInfo and
        /// Finance_Order, so it cannot be compared to those as a number without conversion.
        /// </summary>
        public string DeleteMark { get; set; }
        public string CreateDate { get; set; }
        public string CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public DateTime ModifyDate { get; set; }
        public string ModifyUserId { get; set; }
        public string ModifyUserName { get; set; }
    }
}
