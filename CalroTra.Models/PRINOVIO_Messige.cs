/*
 * Carries one message record: sender and receiver, title and content, link, optional file,
 * counters and status. It also has collect id and date fields kept alongside the message. Every
 * property is a plain get and set over a private field, so the object does no validation and
 * computes nothing. It is marked serializable and, unlike most sibling models, does not import
 * System.Web.
 */
using System;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_Messige 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_Messige
    {
        private string messige_ID;
        private string messige_Title;
        private string messige_Content;
        private int messige_Type;
        /// <summary>
        /// Send time and read time are non-nullable DateTime, so a message with no read time
        /// recorded reads back as DateTime.MinValue. Code that looks for a missing read time
        /// therefore cannot test for null.
        /// </summary>
        private DateTime messige_Date;
        private DateTime messige_Readtime;
        /// <summary>
        /// The link is a string, and no URL validation is done on it.
        /// </summary>
        private string messige_Url;
        private string messige_UserID;
        private string messige_UserName;
        private string messige_GetUserID;
        private string messige_GetUserName;
        /// <summary>
        /// Status, type and delete mark are ints with no values defined in this class, and a new
        /// instance holds 0 for each.
        /// </summary>
        private int messige_Status;
        private int deletemark;
        /// <summary>
        /// The good and collect counts are stored values that nothing here derives, so whoever
        /// loads the object must set them. Both start at 0.
        /// </summary>
        private int messige_GoodCount;
        private int messige_CollectCount;
        /// <summary>
        /// The file path field is spelled FilePoth, and the property keeps that spelling, so code
        /// must refer to Messige_FilePoth.
        /// </summary>
        private string messige_FilePoth;
        private string messige_FileName;
        /// <summary>
        /// CollectID and CollectDate are set independently of the message fields. They stay null
        /// and DateTime.MinValue unless a caller sets them.
        /// </summary>
        private string collectID;
        private DateTime collectDate;
        public string Messige_ID
        {
            get { return messige_ID; }
            set { messige_ID = value; }
        }

        /// <summary>
        /// 消息标题
        /// </summary>
        public string Messige_Title
        {
            get { return messige_Title; }
            set { messige_Title = value; }
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Messige_Content
        {
            get { return messige_Content; }
            set { messige_Content = value; }
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public int Messige_Type
        {
            get { return messige_Type; }
            set { messige_Type = value; }
        }

        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime Messige_Date
        {
            get { return messige_Date; }
            set { messige_Date = value; }
        }

        /// <summary>
        /// 阅读时间
        /// </summary>
        public DateTime Messige_Readtime
        {
            get { return messige_Readtime; }
            set { messige_Readtime = value; }
        }

        /// <summary>
        /// 消息链接
        /// </summary>
        public string Messige_Url
        {
            get { return messige_Url; }
            set { messige_Url = value; }
        }

        /// <summary>
        /// 发送人ID
        /// </summary>
        public string Messige_UserID
        {
            get { return messige_UserID; }
            set { messige_UserID = value; }
        }

        /// <summary>
        /// 发送人名称
        /// </summary>
        public string Messige_UserName
        {
            get { return messige_UserName; }
            set { messige_UserName = value; }
        }

        /// <summary>
        /// 接收人id
        /// </summary>
        public string Messige_GetUserID
        {
            get { return messige_GetUserID; }
            set { messige_GetUserID = value; }
        }

        /// <summary>
        /// 接收人名称
        /// </summary>
        public string Messige_GetUserName
        {
            get { return messige_GetUserName; }
            set { messige_GetUserName = value; }
        }

        public int Messige_Status
        {
            get { return messige_Status; }
            set { messige_Status = value; }
        }

        /// <summary>
        /// 删除状态
        /// </summary>
        public int Deletemark
        {
            get { return deletemark; }
            set { deletemark = value; }
        }

        public int Messige_GoodCount
        {
            get { return messige_GoodCount; }
            set { messige_GoodCount = value; }
        }

        public int Messige_CollectCount
        {
            get { return messige_CollectCount; }
            set { messige_CollectCount = value; }
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string Messige_FilePoth
        {
            get { return messige_FilePoth; }
            set { messige_FilePoth = value; }
        }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string Messige_FileName
        {
            get { return messige_FileName; }
            set { messige_FileName = value; }
        }

        public string CollectID
        {
            get { return collectID; }
            set { collectID = value; }
        }

        public DateTime CollectDate
        {
            get { return collectDate; }
            set { collectDate = value; }
        }
    }
}
