/*
 * Describes one live broadcast as a flat set of get/set properties: topic, course and category
 * names, a teacher and an assistant teacher by name and ID, price and charging fields, visibility,
 * timing, several link strings, creator and updater audit fields, a delete mark and edu-prefixed
 * identifiers. No property does more than store and return its backing field, so this class keeps
 * no two values in step. A caller that sets one of a related pair, such as a teacher name and ID,
 * must set the other as well. Every DateTime here is non-nullable, and every int starts at 0.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 直播实体
    /// </summary>
    [Serializable]
    public class PRINOVIO_LiveTelecast
    {
        private string liveTelecast_Id;
        /// <summary>
        /// 编号
        /// </summary>
        public string LiveTelecast_Id
        {
            get { return liveTelecast_Id; }
            set { liveTelecast_Id = value; }
        }

        private string liveTelecast_Name;
        /// <summary>
        /// 直播主题
        /// </summary>
        public string LiveTelecast_Name
        {
            get { return liveTelecast_Name; }
            set { liveTelecast_Name = value; }
        }

        private string liveTelecast_CourName;
        /// <summary>
        /// 课程名称
        /// </summary>
        public string LiveTelecast_CourName
        {
            get { return liveTelecast_CourName; }
            set { liveTelecast_CourName = value; }
        }

        private string liveTelecast_InType;
        /// <summary>
        /// 课程分类名称
        /// </summary>
        public string LiveTelecast_InType
        {
            get { return liveTelecast_InType; }
            set { liveTelecast_InType = value; }
        }

        private string liveTelecast_TypeName;
        /// <summary>
        /// 直播内容分类
        /// </summary>
        public string LiveTelecast_TypeName
        {
            get { return liveTelecast_TypeName; }
            set { liveTelecast_TypeName = value; }
        }

        /// <summary>
        /// Starts at 0; no bound is enforced here and 0 is given no special meaning.
        /// </summary>
        private int liveTelecast_MaxCount;
        /// <summary>
        /// 最大参加次数
        /// </summary>
        public int LiveTelecast_MaxCount
        {
            get { return liveTelecast_MaxCount; }
            set { liveTelecast_MaxCount = value; }
        }

        /// <summary>
        /// An int rather than a bool, so values other than 0 and 1 are stored as given;
        /// LiveTelecast_Oprater below has a similar description but is a separate field that this
        /// class never syncs with this one.
        /// </summary>
        private int liveTelecast_CollectFees;
        /// <summary>
        /// 是否收费
        /// </summary>
        public int LiveTelecast_CollectFees
        {
            get { return liveTelecast_CollectFees; }
            set { liveTelecast_CollectFees = value; }
        }

        /// <summary>
        /// Decimal keeps money exact in base ten, so 19.90 stays 19.90; LiveTelecast_Price further
        /// down is a second decimal stored independently, and changing one leaves the other as it
        /// was.
        /// </summary>
        private decimal liveTelecast_Money;
        /// <summary>
        /// 直播价格
        /// </summary>
        public decimal LiveTelecast_Money
        {
            get { return liveTelecast_Money; }
            set { liveTelecast_Money = value; }
        }

        /// <summary>
        /// An int flag that defaults to 0, with no range check.
        /// </summary>
        private int liveTelecast_IsOpen;
        /// <summary>
        /// 是否公开
        /// </summary>
        public int LiveTelecast_IsOpen
        {
            get { return liveTelecast_IsOpen; }
            set { liveTelecast_IsOpen = value; }
        }

        private string liveTelecast_Teacher;
        /// <summary>
        /// 讲师
        /// </summary>
        public string LiveTelecast_Teacher
        {
            get { return liveTelecast_Teacher; }
            set { liveTelecast_Teacher = value; }
        }

        /// <summary>
        /// The teacher name above and this ID have separate setters, and nothing here keeps them
        /// matching.
        /// </summary>
        private string liveTelecast_TeacherId;
        /// <summary>
        /// 授课老师id
        /// </summary>
        public string LiveTelecast_TeacherId
        {
            get { return liveTelecast_TeacherId; }
            set { liveTelecast_TeacherId = value; }
        }

        /// <summary>
        /// An int code that defaults to 0; this class does not define what each value means.
        /// </summary>
        private int liveTelecast_Modality;
        /// <summary>
        /// 直播方式
        /// </summary>
        public int LiveTelecast_Modality
        {
            get { return liveTelecast_Modality; }
            set { liveTelecast_Modality = value; }
        }

        private string liveTelecast_Discription;
        /// <summary>
        /// 直播简介
        /// </summary>
        public string LiveTelecast_Discription
        {
            get { return liveTelecast_Discription; }
            set { liveTelecast_Discription = value; }
        }

        private string liveTelecast_CoverName;
        /// <summary>
        /// 封面名称
        /// </summary>
        public string LiveTelecast_CoverName
        {
            get { return liveTelecast_CoverName; }
            set { liveTelecast_CoverName = value; }
        }

        /// <summary>
        /// Start and end accept any DateTime, nothing here checks that the end comes after the
        /// start, and an unset value reads as DateTime.MinValue.
        /// </summary>
        private DateTime liveTelecast_StartDate;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime LiveTelecast_StartDate
        {
            get { return liveTelecast_StartDate; }
            set { liveTelecast_StartDate = value; }
        }

        private DateTime liveTelecast_EndDate;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime LiveTelecast_EndDate
        {
            get { return liveTelecast_EndDate; }
            set { liveTelecast_EndDate = value; }
        }


        /// <summary>
        /// The first of three link strings, with RedUrl2 and RedUrl3 below; each is stored as given
        /// with no format check, and none falls back to another when empty.
        /// </summary>
        private string liveTelecast_RedUrl;
        /// <summary>
        /// 链接地址
        /// </summary>
        public string LiveTelecast_RedUrl
        {
            get { return liveTelecast_RedUrl; }
            set { liveTelecast_RedUrl = value; }
        }
        /// <summary>
        /// An int state code that is 0 on a new object; this class does not enforce moves between
        /// states.
        /// </summary>
        private int liveTelecast_State;
        /// <summary>
        /// 状态
        /// </summary>
        public int LiveTelecast_State
        {
            get { return liveTelecast_State; }
            set { liveTelecast_State = value; }
        }

        /// <summary>
        /// An int that defaults to 0, stored apart from LiveTelecast_CollectFees.
        /// </summary>
        private int liveTelecast_Oprater;
        /// <summary>
        /// 操作（是否收费）
        /// </summary>
        public int LiveTelecast_Oprater
        {
            get { return liveTelecast_Oprater; }
            set { liveTelecast_Oprater = value; }
        }

        /// <summary>
        /// The create and update audit data each come as a time, a user ID and a user name; each
        /// value is set on its own, so the code that writes them must keep each group consistent.
        /// </summary>
        private DateTime liveTelecast_CreateDate;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime LiveTelecast_CreateDate
        {
            get { return liveTelecast_CreateDate; }
            set { liveTelecast_CreateDate = value; }
        }

        private string liveTelecast_CreateUserId;
        /// <summary>
        /// 创建人id
        /// </summary>
        public string LiveTelecast_CreateUserId
        {
            get { return liveTelecast_CreateUserId; }
            set { liveTelecast_CreateUserId = value; }
        }

        private string liveTelecast_CreateUserName;
        /// <summary>
        /// 创建人
        /// </summary>
        public string LiveTelecast_CreateUserName
        {
            get { return liveTelecast_CreateUserName; }
            set { liveTelecast_CreateUserName = value; }
        }

        /// <summary>
        /// Non-nullable like the creation time, so a record that was never updated still carries
        /// DateTime.MinValue unless a caller fills this in.
        /// </summary>
        private DateTime liveTelecast_UpdateDate;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime LiveTelecast_UpdateDate
        {
            get { return liveTelecast_UpdateDate; }
            set { liveTelecast_UpdateDate = value; }
        }

        private string liveTelecast_UpdateUserId;
        /// <summary>
        /// 更新人ID
        /// </summary>
        public string LiveTelecast_UpdateUserId
        {
            get { return liveTelecast_UpdateUserId; }
            set { liveTelecast_UpdateUserId = value; }
        }

        private string liveTelecast_UpdateUserName;
        /// <summary>
        /// 更新人
        /// </summary>
        public string LiveTelecast_UpdateUserName
        {
            get { return liveTelecast_UpdateUserName; }
            set { liveTelecast_UpdateUserName = value; }
        }

        /// <summary>
        /// Defaults to 0, and this class gives it no fixed meaning.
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

        private string liveTelecast_RedUrl2;
        /// <summary>
        /// 资源链接2
        /// </summary>
        public string LiveTelecast_RedUrl2
        {
            get { return liveTelecast_RedUrl2; }
            set { liveTelecast_RedUrl2 = value; }
        }


        private string liveTelecast_RedUrl3;
        /// <summary>
        /// 回看地址
        /// </summary>
        public string LiveTelecast_RedUrl3
        {
            get { return liveTelecast_RedUrl3; }
            set { liveTelecast_RedUrl3 = value; }
        }


        /// <summary>
        /// Kept as a single string rather than a list, so the codes in the description are stored
        /// as text; any splitting or parsing happens outside this class.
        /// </summary>
        private string liveTelecast_Modle;
        /// <summary>
        /// 设置权限（1，3，2）
        /// </summary>
        public string LiveTelecast_Modle
        {
            get { return liveTelecast_Modle; }
            set { liveTelecast_Modle = value; }
        }


        /// <summary>
        /// Holds a group name as text only; no matching group ID field sits beside it here.
        /// </summary>
        private string liveTelecast_UserGroupName;
        public string LiveTelecast_UserGroupName
        {
            get { return liveTelecast_UserGroupName; }
            set { liveTelecast_UserGroupName = value; }
        }

        /// <summary>
        /// The backing field is spelled with a lower-case livetelecast_ and the property with
        /// LiveTelecast_; serializers that honour the Serializable attribute use field names, so
        /// renaming a field changes the stored form.
        /// </summary>
        private string livetelecast_eduid;

        public string LiveTelecast_eduid
        {
            get { return livetelecast_eduid; }
            set { livetelecast_eduid = value; }
        }

        private string livetelecast_eduLiveid;

        /// <summary>
        /// This property name begins Livetelecast_ with a lower-case t, unlike its neighbours, so
        /// code that binds by property name must use this exact spelling.
        /// </summary>
        public string Livetelecast_eduLiveid
        {
            get { return livetelecast_eduLiveid; }
            set { livetelecast_eduLiveid = value; }
        }

        private string livetelecast_eduLiveluzhipath;

        public string LiveTelecast_eduLiveluzhipath
        {
            get { return livetelecast_eduLiveluzhipath; }
            set { livetelecast_eduLiveluzhipath = value; }
        }

        /// <summary>
        /// The assistant teacher's name and ID follow the same pattern as the main teacher pair:
        /// separate setters and no link kept between them.
        /// </summary>
        private string liveTelecast_AssTeacher;

        public string LiveTelecast_AssTeacher
        {
            get { return liveTelecast_AssTeacher; }
            set { liveTelecast_AssTeacher = value; }
        }
        private string liveTelecast_AssTeacherid;

        public string LiveTelecast_AssTeacherid
        {
            get { return liveTelecast_AssTeacherid; }
            set { liveTelecast_AssTeacherid = value; }
        }

        /// <summary>
        /// An int rather than a bool, defaulting to 0, with no range enforced.
        /// </summary>
        private int isVideo;

        public int IsVideo
        {
            get { return isVideo; }
            set { isVideo = value; }
        }

        /// <summary>
        /// Separate from LiveTelecast_Money; nothing in this class copies one into the other, so
        /// code that reads a price must choose the field it means.
        /// </summary>
        private decimal liveTelecast_Price;
        /// <summary>
        /// 直播产品最新价格
        /// </summary>
        public decimal LiveTelecast_Price
        {
            get { return liveTelecast_Price; }
            set { liveTelecast_Price = value; }
        }
    }
}
