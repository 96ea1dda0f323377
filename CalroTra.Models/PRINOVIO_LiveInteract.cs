/*
 * Serializable interaction row with a telecast id, message text, a date, and a user id, name and
 * IP, plus login and manager flags.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_LiveInteract (表 PRINOVIO_LiveInteract)
    /// </summary>
    [Serializable]
    public class PRINOVIO_LiveInteract
    {
        public string LiveInteract_Id { get; set; }
        public string LiveInteract_LiveTelecastId { get; set; }
        public string LiveInteract_Context { get; set; }
        public DateTime LiveInteract_Date { get; set; }
        public string LiveInteract_UserId { get; set; }
        public string LiveInteract_UserName { get; set; }
        public string LiveInteract_UserIP { get; set; }
        /// <summary>
        /// LiveInteract_IsLogin is a string but LiveInteract_IsManager is an int, so the two flags
        /// are read differently.
        /// </summary>
        public string LiveInteract_IsLogin { get; set; }
        public int LiveInteract_IsManager { get; set; }
        public int DeleteMark { get; set; }
    }
}
