/*
 * Serializable link row whose CP_id and CoursewareType_CtId share their names and string type with
 * properties of PRINOVIO_ChapterPlan and PRINOVIO_CoursewareType.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_ChapterPlanChap (表 PRINOVIO_ChapterPlanChap)
    /// </summary>
    [Serializable]
    public class PRINOVIO_ChapterPlanChap
    {
        public string CPC_id { get; set; }
        public string CP_id { get; set; }
        public string CoursewareType_CtId { get; set; }
        public string CoursewareType_CtName { get; set; }
    }
}
