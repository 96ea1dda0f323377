/*
 * Stores one custom exam entry as a serializable holder. Every property passes straight to its
 * private field, with no checks and no defaults beyond null and 0.
 */
using System;
using System.Web;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_CustomExam 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_CustomExam
    {
        private string customExam_ID;
        private string customName;
        private string customdes;
        private string customIco;
        private string kemu;
        /// <summary>
        /// The delete flag is an int whose values this class does not define, and a new instance
        /// holds 0.
        /// </summary>
        private int dELETEMARK;
        /// <summary>
        /// CreateDate is a string rather than DateTime, so no date format is enforced when it is
        /// set.
        /// </summary>
        private string createDate;
        public string CustomExam_ID
        {
            get { return customExam_ID; }
            set { customExam_ID = value; }
        }

        public string CustomName
        {
            get { return customName; }
            set { customName = value; }
        }

        public string Customdes
        {
            get { return customdes; }
            set { customdes = value; }
        }

        public string CustomIco
        {
            get { return customIco; }
            set { customIco = value; }
        }

        public string Kemu
        {
            get { return kemu; }
            set { kemu = value; }
        }

        public int DELETEMARK
        {
            get { return dELETEMARK; }
            set { dELETEMARK = value; }
        }

        public string CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }
    }
}
