/*
 * Serializable row of string identifiers, a date and an int mark that links values by name only;
 * nothing here checks that the ids exist.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_AffichetUsers (表 PRINOVIO_AffichetUsers)
    /// </summary>
    [Serializable]
    public class PRINOVIO_AffichetUsers
    {
        public string AffichetUsers_Id { get; set; }
        public string AffichetUsers_UserId { get; set; }
        public string AffichetUsers_AffichetId { get; set; }
        public DateTime AffichetUsers_Date { get; set; }
        public int DeleteMark { get; set; }
    }
}
