/*
 * Serializable course record that carries CoursewareType_CtName beside the course columns, so each
 * item holds its type name as text rather than as a CoursewareType object.
 */
using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 课程列表/详情返回的课程 (APP/course.ashx)
    /// </summary>
    [Serializable]
    public class Courseware
    {
        public string Courseware_CsID { get; set; }
        public string Courseware_CsName { get; set; }
        public string CoursewareType_CtName { get; set; }
        public string Courseware_CsTeacher { get; set; }
        public string Courseware_CsTeacherId { get; set; }
        public int Courseware_SumDate { get; set; }
        /// <summary>
        /// Courseware_Price is an int, so fractional prices cannot be held here.
        /// </summary>
        public int Courseware_Price { get; set; }
        public string Courseware_Unit { get; set; }
        public string Courseware_Pattern { get; set; }
        public string Courseware_CsDiscription { get; set; }
        public string Courseware_CsLastUpdateDate { get; set; }
        public int IsSel { get; set; }
    }
}
