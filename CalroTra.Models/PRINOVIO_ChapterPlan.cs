/*
 * Serializable plan record with a name, a description, a creator, an icon and three dates,
 * carrying data only.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ChapterPlan (表 PRINOVIO_ChapterPlan)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ChapterPlan
    {
        public string CP_id { get; set; }
        public string CP_name { get; set; }
        public string CP_Describe { get; set; }
        public DateTime CP_addDate { get; set; }
        /// <summary>
        /// PlanStarData and PlanEndData are plain DateTime values, and no rule here keeps the start
        /// before the end.
        /// </summary>
        public DateTime PlanStarData { get; set; }
        public DateTime PlanEndData { get; set; }
        public string User_ID { get; set; }
        public string User_Name { get; set; }
        public int DeleteMark { get; set; }
        public string CP_ico { get; set; }
    }
}
