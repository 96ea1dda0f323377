/*
 * Serializable pair of type id and name, both strings and null until set.
 */
using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 课程类别 (APP/course.ashx)
    /// </summary>
    [Serializable]
    public class CoursewareType
    {
        public string CoursewareType_CtId { get; set; }
        public string CoursewareType_CtName { get; set; }
    }
}
