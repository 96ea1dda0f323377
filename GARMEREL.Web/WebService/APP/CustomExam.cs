/*
 * Data object pairing a custom exam id with a name, a description and a URL. Each value is exposed
 * as a plain read-write property backed by a private field.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using System.Web;
using System.Web.Services;
using CalroTra.Dal;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.WebService.APP
{
    /// <summary>
    /// CustomExam 的摘要说明
    /// </summary>
    public class CustomExam
    {
        private string customExam_ID;
        private string customName;
        private string customdes;
        private string uRL;
        /// <summary>
        /// Lets serializers and callers create an empty instance and fill it through the properties
        /// afterwards.
        /// </summary>
        public CustomExam() { }

        /// <summary>
        /// Sets all four values at once. The url argument ends up in the URL property.
        /// </summary>
        public CustomExam(string customExam_ID, string customName, string customdes,string url)
        {
            this.customExam_ID = customExam_ID;
            this.customName = customName;
            this.customdes = customdes;
            this.uRL = url;
        }

        public string CustomExam_ID
        {
            get { return customExam_ID; }
            set { customExam_ID = value; }
        }
        public string CustomName
        {
            get
            {
                return customName;
            }

            set
            {
                customName = value;
            }
        }
        public string Customdes
        {
            get
            {
                return customdes;
            }

            set
            {
                customdes = value;
            }
        }

        public string URL
        {
            get { return uRL; }
            set { uRL = value; }
        }

    }
}
