/*
 * Holds one assignment of a course to a user group for a user, as serializable strings: user ID,
 * course ID, and the group's kind, ID and name. Unlike several other records here it has no delete
 * mark, so removal cannot be flagged on the object itself.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class PRINOVIO_ChapterPlanUser
    {
        private string pUserID;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string PUserID
        {
            get { return pUserID; }
            set { pUserID = value; }
        }

        private string cP_id;
        /// <summary>
        /// 课程ID
        /// </summary>
        public string CP_id
        {
            get { return cP_id; }
            set { cP_id = value; }
        }

        /// <summary>
        /// The three group fields are independent strings, with no check that they agree.
        /// </summary>
        private string pUserClass;
        /// <summary>
        /// 课程群体
        /// </summary>
        public string PUserClass
        {
            get { return pUserClass; }
            set { pUserClass = value; }
        }

        private string pUserClassID;
        /// <summary>
        /// 课程群体ID
        /// </summary>
        public string PUserClassID
        {
            get { return pUserClassID; }
            set { pUserClassID = value; }
        }

        private string pUserClassName;
        /// <summary>
        /// 课程群体名称
        /// </summary>
        public string PUserClassName
        {
            get { return pUserClassName; }
            set { pUserClassName = value; }
        }
    }
}
