/*
 * Carries one certificate-user record as a serializable data holder. Its properties pass values
 * straight through to private fields, and an auto-property can hold a PRINOVIO_Certificate object.
 * The class does no loading, checking or computing. Callers fill it and read it back, so they must
 * keep the fields consistent with each other themselves.
 */
using System;
using System.Web;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_CertificateUsers 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_CertificateUsers
    {
        private string certificateUsers_Id;
        private string certificateUsers_Name;
        private string certificateUsers_UserName;
        private string certificateUsers_UserId;
        private string certificateUsers_AccountName;
        private string certificateUsers_Number;
        /// <summary>
        /// Kept as an int rather than a bool, so any integer can be stored. The class gives no
        /// meaning to particular values, and a new instance holds 0.
        /// </summary>
        private int deleteMark;
        private int certificateUsers_IsEnd;
        /// <summary>
        /// CertificateUsers_CertId and the PRINOVIO_Certificate property are set independently, so
        /// assigning one does not update the other.
        /// </summary>
        private string certificateUsers_CertId;
        /// <summary>
        /// Both dates are non-nullable DateTime, so a record whose end date was never set reads
        /// back as DateTime.MinValue rather than null. Nothing here checks that
        /// CertificateUsers_EndDate is later than CertificateUsers_Date.
        /// </summary>
        private DateTime certificateUsers_Date;
        private DateTime certificateUsers_EndDate;
        private string certificateUsers_Remark;
        public string CertificateUsers_Id
        {
            get { return certificateUsers_Id; }
            set { certificateUsers_Id = value; }
        }

        public string CertificateUsers_Name
        {
            get { return certificateUsers_Name; }
            set { certificateUsers_Name = value; }
        }

        public string CertificateUsers_UserName
        {
            get { return certificateUsers_UserName; }
            set { certificateUsers_UserName = value; }
        }

        public string CertificateUsers_UserId
        {
            get { return certificateUsers_UserId; }
            set { certificateUsers_UserId = value; }
        }

        public string CertificateUsers_AccountName
        {
            get { return certificateUsers_AccountName; }
            set { certificateUsers_AccountName = value; }
        }

        public string CertificateUsers_Number
        {
            get { return certificateUsers_Number; }
            set { certificateUsers_Number = value; }
        }

        public int DeleteMark
        {
            get { return deleteMark; }
            set { deleteMark = value; }
        }

        public int CertificateUsers_IsEnd
        {
            get { return certificateUsers_IsEnd; }
            set { certificateUsers_IsEnd = value; }
        }

        public string CertificateUsers_CertId
        {
            get { return certificateUsers_CertId; }
            set { certificateUsers_CertId = value; }
        }

        public DateTime CertificateUsers_Date
        {
            get { return certificateUsers_Date; }
            set { certificateUsers_Date = value; }
        }

        public DateTime CertificateUsers_EndDate
        {
            get { return certificateUsers_EndDate; }
            set { certificateUsers_EndDate = value; }
        }

        public string CertificateUsers_Remark
        {
            get { return certificateUsers_Remark; }
            set { certificateUsers_Remark = value; }
        }

        /// <summary>
        /// 证书对象
        /// </summary>
        public PRINOVIO_Certificate PRINOVIO_Certificate { get; set; }
    }
}
