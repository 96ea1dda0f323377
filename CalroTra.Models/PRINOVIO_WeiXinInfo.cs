/*
 * Serializable entity for table PRINOVIO_WeiXinInfo: one message with sender and receiver ids,
 * text, an int type, int answer flags and DeleteMark. Besides its columns it can carry a related
 * PRINOVIO_WeiXinUser object.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_WeiXinInfo (表 PRINOVIO_WeiXinInfo)
    /// </summary>
    [Serializable]
    public class PRINOVIO_WeiXinInfo
    {
        public string WeiXinInfo_Id { get; set; }
        public DateTime WeiXinInfo_Date { get; set; }
        public string WeiXinInfo_UserId { get; set; }
        public int WeiXinInfo_IsAnswer { get; set; }
        public int WeiXinInfo_IsCanAnswer { get; set; }
        public string WeiXinInfo_Context { get; set; }
        public int WeiXinInfo_Type { get; set; }
        public int DeleteMark { get; set; }
        public string WeiXinAutoAnswer_UserNickname { get; set; }
        public string WeiXinInfo_ToUserId { get; set; }
        /// <summary>
        /// This property has the same name as its type and holds an object reference rather than a
        /// column value. It stays null unless some loader sets it.
        /// </summary>
        public PRINOVIO_WeiXinUser PRINOVIO_WeiXinUser { get; set; }
    }
}
