/*
 * Records that one user takes part in one competition by pairing a competition ID with a user ID
 * under the record's own ID, together with a participation time and a delete mark. All members are
 * pass-through properties on a Serializable class.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 竞赛学生表实体
    /// </summary>
    [Serializable]
    public class PRINOVIO_Compet_UserList
    {
        private string cUID;
        /// <summary>
        /// ID
        /// </summary>
        public string CUID
        {
            get { return cUID; }
            set { cUID = value; }
        }

        private string examCompet_Id;
        /// <summary>
        /// 竞赛ID
        /// </summary>
        public string ExamCompet_Id
        {
            get { return examCompet_Id; }
            set { examCompet_Id = value; }
        }

        private string user_ID;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string User_ID
        {
            get { return user_ID; }
            set { user_ID = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset participation time comes back as DateTime.MinValue.
        /// </summary>
        private DateTime cu_datetime ;

        /// <summary>
        /// 参赛时间
        /// </summary>
        public DateTime Cu_datetime
        {
            get { return cu_datetime; }
            set { cu_datetime = value; }
        }


        /// <summary>
        /// Defaults to 0; the class gives no meaning to any value.
        /// </summary>
        private int deleteMark;
        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark
        {
            get { return deleteMark; }
            set { deleteMark = value; }
        }
    }
}
