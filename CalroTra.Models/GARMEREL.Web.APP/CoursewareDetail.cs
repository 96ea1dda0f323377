/*
 * Serializable chapter record with six string members. Coursewaredetail_chapters differs in case
 * from the CoursewareDetail_ prefix of the others and must be used as spelled.
 */
using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 课程章节 (APP/course.ashx)
    /// </summary>
    [Serializable]
    public class CoursewareDetail
    {
        public string CoursewareDetail_CdId { get; set; }
        public string CoursewareDetail_Name { get; set; }
        public string CoursewareDetail_Context { get; set; }
        public string CoursewareDetail_FileResource { get; set; }
        public string CoursewareDetail_TrySess { get; set; }
        public string Coursewaredetail_chapters { get; set; }
    }
}
