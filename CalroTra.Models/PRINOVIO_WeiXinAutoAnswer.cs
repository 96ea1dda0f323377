/*
 * Serializable entity for table PRINOVIO_WeiXinAutoAnswer with properties only: an auto-answer
 * entry with its type, content, title, URL and picture URL, its creating user, and create and
 * update dates.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_WeiXinAutoAnswer (表 PRINOVIO_WeiXinAutoAnswer)
    /// </summary>
    [Serializable]
    public class PRINOVIO_WeiXinAutoAnswer
    {
        public string WeiXinAutoAnswer_Id { get; set; }
        public DateTime WeiXinAutoAnswer_CreateDate { get; set; }
        public string WeiXinAutoAnswer_UserId { get; set; }
        public string WeiXinAutoAnswer_UserName { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so when it is never set it holds DateTime.MinValue, not
        /// null.
        /// </summary>
        public DateTime WeiXinAutoAnswer_Update { get; set; }
        public string WeiXinAutoAnswer_Type { get; set; }
        public string WeiXinAutoAnswer_Context { get; set; }
        public string WeiXinAutoAnswer_Title { get; set; }
        public string WeiXinAutoAnswer_Url { get; set; }
        public string WeiXinAutoAnswer_PicUrl { get; set; }
        public string WeiXinAutoAnswer_ToContent { get; set; }
    }
}
