/*
 * Holds only four string columns of a user row, so a user can be passed around or serialized
 * without User_Pwd or the other columns.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 站点用户 (Base_UserInfo 的一部分: 编号、工号、账号、姓名)
    /// </summary>
    [Serializable]
    public class SiteUser
    {
        public string User_ID { get; set; }
        public string User_Code { get; set; }
        public string User_Account { get; set; }
        public string User_Name { get; set; }
    }
}
