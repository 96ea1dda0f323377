/*
 * Stores one set record as a serializable class: name, creator name, description, sort index, open
 * flag, delete mark and creation time. Its properties read and write their fields directly.
 */
using System;
using System.Web;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_LearnToSet 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_LearnToSet
    {
        private string set_ID;
        private string set_Name;
        /// <summary>
        /// This is a DateTime, so an unset creation date is DateTime.MinValue.
        /// </summary>
        private DateTime set_CreateDate;
        private string set_UserName;
        private string set_Dis;
        /// <summary>
        /// Sort index and open flag are ints that default to 0, so records created without them
        /// share sort position 0 and the same open value.
        /// </summary>
        private int set_SortIndex;
        private int set_IsOpen;
        private int deletemark;
        public string Set_ID
        {
            get { return set_ID; }
            set { set_ID = value; }
        }

        public string Set_Name
        {
            get { return set_Name; }
            set { set_Name = value; }
        }

        public DateTime Set_CreateDate
        {
            get { return set_CreateDate; }
            set { set_CreateDate = value; }
        }

        public string Set_UserName
        {
            get { return set_UserName; }
            set { set_UserName = value; }
        }

        public string Set_Dis
        {
            get { return set_Dis; }
            set { set_Dis = value; }
        }

        public int Set_SortIndex
        {
            get { return set_SortIndex; }
            set { set_SortIndex = value; }
        }

        public int Set_IsOpen
        {
            get { return set_IsOpen; }
            set { set_IsOpen = value; }
        }

        public int Deletemark
        {
            get { return deletemark; }
            set { deletemark = value; }
        }
    }
}
