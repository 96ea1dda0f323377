/*
 * Holds one credit record as plain mutable data: the user it belongs to, the date, the amount with
 * an explanation, and the operating user's id and name. Each property reads and writes its own
 * private field with no validation, and the Serializable attribute lets field-based serializers
 * copy the object whole.
 */
using System;
using System.Data.Common;
namespace CalroTra.Models
{
    /// <summary>
    /// 数据表TKS_Credit的实体类，用于记录一行记录
    /// </summary>
    [Serializable()]
    public class PRINOVIO_Credit
    {
        #region Model
        private string credit_ID;
        /// <summary>
        /// Credit_date is DateTime.MinValue until set.
        /// </summary>
        private DateTime credit_date;
        private string user_ID;
        private string user_Name;
        /// <summary>
        /// The amount is a double, so fractional values are allowed, and sums over many records can
        /// carry binary rounding error: 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        private double credit;
        private string creditExplain;
        private string operUserID;
        private string operUserName;
        private string cSID;
        public string Credit_ID
        {
            set { credit_ID = value; }
            get { return credit_ID; }
        }
        public DateTime Credit_date
        {
            set { credit_date = value; }
            get { return credit_date; }
        }
        public string User_ID
        {
            set { user_ID = value; }
            get { return user_ID; }
        }
        public string User_Name
        {
            set { user_Name = value; }
            get { return user_Name; }
        }
        public double Credit
        {
            set { credit = value; }
            get { return credit; }
        }
        public string CreditExplain
        {
            set { creditExplain = value; }
            get { return creditExplain; }
        }
        public string OperUserID
        {
            set { operUserID = value; }
            get { return operUserID; }
        }
        public string OperUserName
        {
            set { operUserName = value; }
            get { return operUserName; }
        }
        public string CSID
        {
            set { cSID = value; }
            get { return cSID; }
        }
        #endregion Model

    }
}
