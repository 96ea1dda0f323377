/*
 * Holds one row that ties a Userid to CGID and CSID values. It is a serializable class whose four
 * properties plainly get and set their fields.
 */
using System;
using System.Web;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_CustomDetail 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_CustomDetail
    {
        /// <summary>
        /// Cdid is the only int identifier here; the other three ids are strings.
        /// </summary>
        private int cdid;
        private string userid;
        private string cGID;
        private string cSID;
        public int Cdid
        {
            get { return cdid; }
            set { cdid = value; }
        }

        public string Userid
        {
            get { return userid; }
            set { userid = value; }
        }

        public string CGID
        {
            get { return cGID; }
            set { cGID = value; }
        }

        public string CSID
        {
            get { return cSID; }
            set { cSID = value; }
        }
    }
}
