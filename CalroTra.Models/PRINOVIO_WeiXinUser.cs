/*
 * Holds one user profile as a serializable record: key, name, province, city, zone, signature,
 * group, gender, delete mark, avatar, subscription time, language and country. Each value sits in
 * a private field behind a get/set property that stores it unchanged. Unset strings are null, both
 * ints are 0 and the subscription time is DateTime.MinValue, so without extra state a caller
 * cannot tell an unset time from a real one.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class PRINOVIO_WeiXinUser
    {
        private string weiXinUser_Id;
        /// <summary>
        /// 主键
        /// </summary>
        public string WeiXinUser_Id
        {
            get { return weiXinUser_Id; }
            set { weiXinUser_Id = value; }
        }

        private string weiXinUser_Name;
        /// <summary>
        /// 姓名
        /// </summary>
        public string WeiXinUser_Name
        {
            get { return weiXinUser_Name; }
            set { weiXinUser_Name = value; }
        }


        private string weiXinUser_Province;
        /// <summary>
        /// 省份
        /// </summary>
        public string WeiXinUser_Province
        {
            get { return weiXinUser_Province; }
            set { weiXinUser_Province = value; }
        }


        private string weiXinUser_City;
        /// <summary>
        ///  城市
        /// </summary>
        public string WeiXinUser_City
        {
            get { return weiXinUser_City; }
            set { weiXinUser_City = value; }
        }


        private string weiXinUser_Zone;
        /// <summary>
        ///  区域
        /// </summary>
        public string WeiXinUser_Zone
        {
            get { return weiXinUser_Zone; }
            set { weiXinUser_Zone = value; }
        }


        private string weiXinUser_Autograph;
        /// <summary>
        /// 个性签名
        /// </summary>
        public string WeiXinUser_Autograph
        {
            get { return weiXinUser_Autograph; }
            set { weiXinUser_Autograph = value; }
        }


        private string weiXinUser_Group;
        /// <summary>
        /// 所属用户组
        /// </summary>
        public string WeiXinUser_Group
        {
            get { return weiXinUser_Group; }
            set { weiXinUser_Group = value; }
        }


        /// <summary>
        /// Gender is an int and no codes are defined here; any value is accepted, and an unset
        /// profile reads 0.
        /// </summary>
        private int weiXinUser_Gender;
        /// <summary>
        /// 性别
        /// </summary>
        public int WeiXinUser_Gender
        {
            get { return weiXinUser_Gender; }
            set { weiXinUser_Gender = value; }
        }


        private int deleteMark;
        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark
        {
            get { return deleteMark; }
            set { deleteMark = value; }
        }


        /// <summary>
        /// The avatar is held as a string, not as image bytes.
        /// </summary>
        private string weiXinUser_UserImg;
        /// <summary>
        /// 用户上传头像
        /// </summary>
        public string WeiXinUser_UserImg
        {
            get { return weiXinUser_UserImg; }
            set { weiXinUser_UserImg = value; }
        }

        /// <summary>
        /// No time-zone handling happens here; the value keeps whatever Kind the assigned DateTime
        /// already has.
        /// </summary>
        private DateTime weiXinUser_Subscribe_time;
        /// <summary>
        /// 订阅时间
        /// </summary>
        public DateTime WeiXinUser_Subscribe_time
        {
            get { return weiXinUser_Subscribe_time; }
            set { weiXinUser_Subscribe_time = value; }
        }

        /// <summary>
        /// 语言
        /// </summary>
        private string weiXinUser_Language;
        /// <summary>
        /// The summary above is attached to the private field, not to this property, so
        /// documentation for the property shows no description.
        /// </summary>
        public string WeiXinUser_Language
        {
            get { return weiXinUser_Language; }
            set { weiXinUser_Language = value; }
        }


        /// <summary>
        /// 所在国家
        /// </summary>
        private string weiXinUser_Country;
        /// <summary>
        /// As with language, the summary sits on the field, so this public property has no doc
        /// comment of its own.
        /// </summary>
        public string WeiXinUser_Country
        {
            get { return weiXinUser_Country; }
            set { weiXinUser_Country = value; }
        }
    }
}
