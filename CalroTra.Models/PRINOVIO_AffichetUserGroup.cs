/*
 * Holds one link between an announcement and a user group it targets, carrying the announcement
 * ID, the group kind, the group's ID and name, and a delete mark. Each instance holds a single
 * group, so an announcement reaches several groups only through several instances. The class only
 * stores values and enforces no uniqueness.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class PRINOVIO_AffichetUserGroup
    {
        private string affichetUserGroup_Id;
        /// <summary>
        /// 主键
        /// </summary>
        public string AffichetUserGroup_Id
        {
            get { return affichetUserGroup_Id; }
            set { affichetUserGroup_Id = value; }
        }

        private string affichetUserGroup_AffichetId;
        /// <summary>
        /// 公告ID
        /// </summary>
        public string AffichetUserGroup_AffichetId
        {
            get { return affichetUserGroup_AffichetId; }
            set { affichetUserGroup_AffichetId = value; }
        }

        /// <summary>
        /// UserClass, ClassId and ClassName describe the same group, but nothing keeps them
        /// consistent with each other.
        /// </summary>
        private string affichetUserGroup_UserClass;
        /// <summary>
        /// 公共群体
        /// </summary>
        public string AffichetUserGroup_UserClass
        {
            get { return affichetUserGroup_UserClass; }
            set { affichetUserGroup_UserClass = value; }
        }

        private string affichetUserGroup_ClassId;
        /// <summary>
        /// 公共群体ID
        /// </summary>
        public string AffichetUserGroup_ClassId
        {
            get { return affichetUserGroup_ClassId; }
            set { affichetUserGroup_ClassId = value; }
        }

        private string affichetUserGroup_ClassName;
        /// <summary>
        /// 公共群体名称
        /// </summary>
        public string AffichetUserGroup_ClassName
        {
            get { return affichetUserGroup_ClassName; }
            set { affichetUserGroup_ClassName = value; }
        }

        /// <summary>
        /// DeleteMark defaults to 0, and this class attaches no meaning to its values.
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
