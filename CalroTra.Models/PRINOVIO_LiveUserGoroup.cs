/*
 * Serializable row tying a telecast id to a user class, class id and class name, with an int mark
 * and no behavior.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_LiveUserGoroup (表 PRINOVIO_LiveUserGoroup)
    /// </summary>
    [Serializable]
    public class PRINOVIO_LiveUserGoroup
    {
        public string LiveUserGoroup_Id { get; set; }
        public string LiveUserGoroup_TelecastId { get; set; }
        public string LiveUserGoroup_UserClass { get; set; }
        public string LiveUserGoroup_ClassId { get; set; }
        public string LiveUserGoroup_ClassName { get; set; }
        public int DeleteMark { get; set; }
    }
}
