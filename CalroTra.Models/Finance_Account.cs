/*
 * Holds one account entry for a member as a serializable property bag: identifiers, account code
 * and type, three amounts for cash, points and VIP money, the issuing order, the operator who made
 * the entry, date, explanation and direction. Every setter stores its value unchanged, with no
 * checks on sign or range and no check that the three amounts agree with each other.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class Finance_Account
    {
        private string account_ID;
        /// <summary>
        /// 账户账目编号
        /// </summary>
        public string Account_ID
        {
            get { return account_ID; }
            set { account_ID = value; }
        }

        private string account_Code;
        /// <summary>
        /// 账户编码
        /// </summary>
        public string Account_Code
        {
            get { return account_Code; }
            set { account_Code = value; }
        }

        private string account_Type;
        /// <summary>
        /// 账户类别
        /// </summary>
        public string Account_Type
        {
            get { return account_Type; }
            set { account_Type = value; }
        }

        /// <summary>
        /// The three amounts are doubles that default to 0; decimal money held this way carries
        /// binary rounding, for example 0.1 + 0.2 yields 0.30000000000000004.
        /// </summary>
        private double account_Cash;
        /// <summary>
        /// 现金
        /// </summary>
        public double Account_Cash
        {
            get { return account_Cash; }
            set { account_Cash = value; }
        }

        private double account_POS;
        /// <summary>
        /// 积分
        /// </summary>
        public double Account_POS
        {
            get { return account_POS; }
            set { account_POS = value; }
        }

        private double account_VIP;
        /// <summary>
        /// vip金额
        /// </summary>
        public double Account_VIP
        {
            get { return account_VIP; }
            set { account_VIP = value; }
        }

        private string account_OrderID;
        /// <summary>
        /// 发卡订单主键ID
        /// </summary>
        public string Account_OrderID
        {
            get { return account_OrderID; }
            set { account_OrderID = value; }
        }

        /// <summary>
        /// Member_ID names the account holder, while UserID and UserName name the operator, so the
        /// two sets of IDs refer to different people.
        /// </summary>
        private string member_ID;
        /// <summary>
        /// 账户ID【用户ID】
        /// </summary>
        public string Member_ID
        {
            get { return member_ID; }
            set { member_ID = value; }
        }

        private string userID;
        /// <summary>
        /// 操作人ID
        /// </summary>
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        private string userName;
        /// <summary>
        /// 操作人名称
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// The date is kept as a string, so no parsing or format check happens here, and any
        /// comparison on it is a text comparison.
        /// </summary>
        private string account_Date;
        /// <summary>
        /// 账户交易日期
        /// </summary>
        public string Account_Date
        {
            get { return account_Date; }
            set { account_Date = value; }
        }

        private string account_Explain;
        /// <summary>
        /// 账户说明
        /// </summary>
        public string Account_Explain
        {
            get { return account_Explain; }
            set { account_Explain = value; }
        }

        /// <summary>
        /// Any int is accepted; a new instance starts at 0, which the comment below maps to
        /// expenditure.
        /// </summary>
        private int account_State;
        /// <summary>
        /// 账户状态【0：支出，1收入】
        /// </summary>
        public int Account_State
        {
            get { return account_State; }
            set { account_State = value; }
        }
    }
}
