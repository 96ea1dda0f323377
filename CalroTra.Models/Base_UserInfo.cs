/*
 * Serializable record for one Base_UserInfo row, with account, profile and audit columns and no
 * behaviour; strings default to null and ints to 0.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Base_UserInfo (表 Base_UserInfo)
    /// </summary>
    [Serializable]
    public class Base_UserInfo
    {
        public string User_ID { get; set; }
        public string User_Name { get; set; }
        public string User_Code { get; set; }
        public string Email { get; set; }
        public string User_Remark { get; set; }
        public string User_Account { get; set; }
        public string User_Pwd { get; set; }
        public string User_Sex { get; set; }
        public string Title { get; set; }
        public string Theme { get; set; }
        public string Question { get; set; }
        public string AnswerQuestion { get; set; }
        public int DeleteMark { get; set; }
        public DateTime CreateDate { get; set; }
        public string CreateUserId { get; set; }
        public string CreateUserName { get; set; }
        public string User_RoleType { get; set; }
        public string User_Photo { get; set; }
        public DateTime ModifyDate { get; set; }
        public string ModifyUserId { get; set; }
        public string ModifyUserName { get; set; }
        /// <summary>
        /// End_date and start_date are non-nullable DateTime, so an unset value is
        /// DateTime.MinValue; a check such as End_date &lt; DateTime.Now treats that value as
        /// already past.
        /// </summary>
        public DateTime End_date { get; set; }
        public string Phone { get; set; }
        public DateTime start_date { get; set; }
        /// <summary>
        /// province, city and area use lower-case names unlike the other members, and must be
        /// referenced exactly as spelled.
        /// </summary>
        public string province { get; set; }
        public string city { get; set; }
        public string area { get; set; }
    }
}
