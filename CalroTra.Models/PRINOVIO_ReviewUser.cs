/*
 * Serializable row of five strings linking a review id to a user class, class id and class name;
 * it has no mark field.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ReviewUser (表 PRINOVIO_ReviewUser)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ReviewUser
    {
        public string PRINOVIO_ReviewUser_ID { get; set; }
        public string PRINOVIO_Review_ID { get; set; }
        public string UserClass { get; set; }
        public string UserClassID { get; set; }
        public string UserClassName { get; set; }
    }
}
