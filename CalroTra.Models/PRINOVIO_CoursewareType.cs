/*
 * Serializable courseware-type node with an id, a parent id, naming text and statistics; it stores
 * counts and a ratio but computes none of them.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_CoursewareType (表 PRINOVIO_CoursewareType)
    /// </summary>
    [Serializable]
    public class PRINOVIO_CoursewareType
    {
        public string CoursewareType_CtId { get; set; }
        /// <summary>
        /// This has the same string type as CoursewareType_CtId, and nothing here checks that it
        /// names an existing node.
        /// </summary>
        public string CoursewareType_ParentId { get; set; }
        public string CoursewareType_CtName { get; set; }
        public int CoursewareType_CtCount { get; set; }
        public string CoursewareType_CtLastCaName { get; set; }
        public string CoursewareType_Discription { get; set; }
        public int DeleteMark { get; set; }
        public int CoursewareType_Yes { get; set; }
        public int CoursewareType_Wrong { get; set; }
        public int CoursewareType_Count { get; set; }
        public int CoursewareType_QuestionsCount { get; set; }
        public double CoursewareType_accuracy { get; set; }
        public int CoursewareType_SortCode { get; set; }
        /// <summary>
        /// isChapter and isTrial are declared int rather than bool, so any int value can be stored
        /// in them.
        /// </summary>
        public int isChapter { get; set; }
        public int isTrial { get; set; }
        public string kemu { get; set; }
    }
}
