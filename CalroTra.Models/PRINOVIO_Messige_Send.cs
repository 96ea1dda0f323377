/*
 * Serializable message record with sender and receiver ids and names, content, a date, an int
 * status and an int mark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Messige_Send (表 PRINOVIO_Messige_Send)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Messige_Send
    {
        public string Send_ID { get; set; }
        /// <summary>
        /// Send_FID is a string, and no link to another Send_ID is enforced.
        /// </summary>
        public string Send_FID { get; set; }
        public string Send_Content { get; set; }
        public DateTime Send_Date { get; set; }
        public string Send_UserID { get; set; }
        public string Send_UserName { get; set; }
        public string Send_GetUserID { get; set; }
        public string Send_GetUserName { get; set; }
        public int Send_Status { get; set; }
        public int Deletemark { get; set; }
    }
}
