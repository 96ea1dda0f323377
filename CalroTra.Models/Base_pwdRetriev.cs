/*
 * Holds one password-recovery request as plain serializable properties: a key, the user's email
 * and account, the time of the request, and how many minutes the link stays usable.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class Base_pwdRetriev
    {
        private string namemd;
        /// <summary>
        /// 主键
        /// </summary>
        public string Namemd
        {
            get { return namemd; }
            set { namemd = value; }
        }

        private string useremail;
        /// <summary>
        /// 用户邮箱
        /// </summary>
        public string Useremail
        {
            get { return useremail; }
            set { useremail = value; }
        }

        private string useraccount;
        /// <summary>
        /// 用户账户
        /// </summary>
        public string Useraccount
        {
            get { return useraccount; }
            set { useraccount = value; }
        }

        private DateTime retriveDate;
        /// <summary>
        /// 申请密码找回时间
        /// </summary>
        public DateTime RetriveDate
        {
            get { return retriveDate; }
            set { retriveDate = value; }
        }

        /// <summary>
        /// Nothing here computes the expiry; adding Effectime minutes to RetriveDate, for example
        /// 30 to a request made at 10:00, gives 10:30. An unset value is 0.
        /// </summary>
        private int effectime;
        /// <summary>
        /// 链接时间有效期分钟为单位
        /// </summary>
        public int Effectime
        {
            get { return effectime; }
            set { effectime = value; }
        }
		
    }
}
