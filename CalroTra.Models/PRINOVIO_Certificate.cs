/*
 * Holds one certificate record as plain mutable data, with string, int and DateTime values plus a
 * separate start and end date. Every property except Model reads and writes its own private field
 * with no checks or conversion, so the value set is the value read back, null and empty strings
 * included. The Serializable attribute lets runtime serializers that work on fields copy the whole
 * object, including Model's unnamed backing field.
 */
using System;
using System.Data.Common;
using GARMEREL.Member.Models;
namespace CalroTra.Models
{
    /// <summary>
    /// 数据表TKS_Certificate的实体类，用于记录一行记录
    /// </summary>

    [Serializable()]
    public class PRINOVIO_Certificate
    {
        #region Model
        /// <summary>
        /// Unset string fields stay null, and nothing here substitutes an empty string, so readers
        /// must handle null.
        /// </summary>
        private string certificate_Id;
        private string certificate_Name;
        private string certificate_Number;
        private string certificate_Level;
        private string certificate_Orgran;
        private string certificate_Where;
        private string certificate_Icon;
        private string certificate_Bg;
        private string certificate_Templent;
        /// <summary>
        /// Int fields such as this flag are 0 on a new object, which can't be told apart from an
        /// explicit 0.
        /// </summary>
        private int certificate_Flag;
        private string certificate_Remark;
        /// <summary>
        /// DateTime fields are DateTime.MinValue (January 1 of year 1) until assigned, so an unset
        /// create date reads as that value rather than as null.
        /// </summary>
        private DateTime certificate_CreateDate;
        private string certificate_CreateUser;
        private string certificate_CreateUserId;
        /// <summary>
        /// deleteMark is an int, not a bool, so any int value is accepted, and the class attaches
        /// no meaning to particular values.
        /// </summary>
        private int deleteMark;
        private string certificate_TypeId;
        private string certificate_TypeName;
        private DateTime certificate_StartDate;
        private DateTime certificate_EndDate;
        public string Certificate_Id
        {
            set { certificate_Id = value; }
            get { return certificate_Id; }
        }
        public string Certificate_Name
        {
            set { certificate_Name = value; }
            get { return certificate_Name; }
        }
        public string Certificate_Number
        {
            set { certificate_Number = value; }
            get { return certificate_Number; }
        }
        public string Certificate_Level
        {
            set { certificate_Level = value; }
            get { return certificate_Level; }
        }
        public string Certificate_Orgran
        {
            set { certificate_Orgran = value; }
            get { return certificate_Orgran; }
        }
        public string Certificate_Where
        {
            set { certificate_Where = value; }
            get { return certificate_Where; }
        }
        public string Certificate_Icon
        {
            set { certificate_Icon = value; }
            get { return certificate_Icon; }
        }
        public string Certificate_Bg
        {
            set { certificate_Bg = value; }
            get { return certificate_Bg; }
        }
        public string Certificate_Templent
        {
            set { certificate_Templent = value; }
            get { return certificate_Templent; }
        }
        public int Certificate_Flag
        {
            set { certificate_Flag = value; }
            get { return certificate_Flag; }
        }
        public string Certificate_Remark
        {
            set { certificate_Remark = value; }
            get { return certificate_Remark; }
        }
        public DateTime Certificate_CreateDate
        {
            set { certificate_CreateDate = value; }
            get { return certificate_CreateDate; }
        }
        public string Certificate_CreateUser
        {
            set { certificate_CreateUser = value; }
            get { return certificate_CreateUser; }
        }
        public string Certificate_CreateUserId
        {
            set { certificate_CreateUserId = value; }
            get { return certificate_CreateUserId; }
        }
        public int DeleteMark
        {
            set { deleteMark = value; }
            get { return deleteMark; }
        }
        public string Certificate_TypeId
        {
            set { certificate_TypeId = value; }
            get { return certificate_TypeId; }
        }
        public string Certificate_TypeName
        {
            set { certificate_TypeName = value; }
            get { return certificate_TypeName; }
        }

        /// <summary>
        /// Model is an auto-property, unlike the rest, so it has no named field in the list above,
        /// and it is null until set.
        /// </summary>
        public string Model { get; set; }
        /// <summary>
        /// The start and end dates are stored independently and the class keeps no ordering between
        /// them, so an end date earlier than the start date is held as given.
        /// </summary>
        public DateTime Certificate_StartDate
        {
            set { certificate_StartDate = value; }
            get { return certificate_StartDate; }
        }
        public DateTime Certificate_EndDate
        {
            set { certificate_EndDate = value; }
            get { return certificate_EndDate; }
        }
        #endregion Model
    }
}
