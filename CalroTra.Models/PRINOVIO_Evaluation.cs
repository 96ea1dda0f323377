/*
 * Serializable evaluation record of content, a star value, a date, a user, and a target id and
 * name; it holds data only.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Evaluation (表 PRINOVIO_Evaluation)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Evaluation
    {
        public string Evaluation_ID { get; set; }
        public string Evaluation_Content { get; set; }
        /// <summary>
        /// Evaluation_Star is a plain int, and no range is enforced here.
        /// </summary>
        public int Evaluation_Star { get; set; }
        public DateTime Evaluation_Date { get; set; }
        public string Evaluation_UserID { get; set; }
        public string Evaluation_UserName { get; set; }
        public int Deletemark { get; set; }
        public string Evaluation_TCID { get; set; }
        public string Evaluation_TCName { get; set; }
    }
}
