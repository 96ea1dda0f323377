/*
 * Serializable entity for table PRINOVIO_WeiXinPage with no logic: a page with title, static and
 * regular URLs, content, file name, creator id and name, creation date and DeleteMark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_WeiXinPage (表 PRINOVIO_WeiXinPage)
    /// </summary>
    [Serializable]
    public class PRINOVIO_WeiXinPage
    {
        public string WeiXinPage_Id { get; set; }
        public string WeiXinPage_Title { get; set; }
        public string WeiXinPage_StaticUrl { get; set; }
        public string WeiXinPage_Url { get; set; }
        public DateTime WeiXinPage_CreateDate { get; set; }
        public string WeiXinPage_Context { get; set; }
        public string WeiXinPage_FileName { get; set; }
        public string WeiXinPage_CreateUserId { get; set; }
        public string WeiXinPage_CreateUserName { get; set; }
        public int DeleteMark { get; set; }
    }
}
