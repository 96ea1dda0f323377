/*
 * Serializable plan record with a name, qualification text, add, start and end dates, a state, a
 * creator, a user number, a description, an image, a type and a remark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_RaisePlan (表 PRINOVIO_RaisePlan)
    /// </summary>
    [Serializable]
    public class PRINOVIO_RaisePlan
    {
        public string RaisePlanID { get; set; }
        public string RaisePlanName { get; set; }
        public DateTime RaisePlanAddData { get; set; }
        public string RaisePlanQualified { get; set; }
        public DateTime RaisePlanStarData { get; set; }
        public DateTime RaisePlanEndData { get; set; }
        /// <summary>
        /// RaisePlanState and RaiseUserNum are plain ints; nothing here derives them from the dates
        /// or from members.
        /// </summary>
        public int RaisePlanState { get; set; }
        public string User_ID { get; set; }
        public string User_Name { get; set; }
        public int DeleteMark { get; set; }
        public int RaiseUserNum { get; set; }
        public string RaisePlanDescribe { get; set; }
        public string RaisePlanImg { get; set; }
        /// <summary>
        /// RaisePlanType is text, not a numeric code.
        /// </summary>
        public string RaisePlanType { get; set; }
        public string Remark { get; set; }
    }
}
