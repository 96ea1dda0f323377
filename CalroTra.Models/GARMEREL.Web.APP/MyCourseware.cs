/*
 * Serializable course record shaped like Courseware, but Courseware_CsUploadDate is a DateTime and
 * Exacount is added. Unlike Courseware it has no price, unit or IsSel members.
 */
using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 我的课程 (APP/course.ashx)
    /// </summary>
    [Serializable]
    public class MyCourseware
    {
        public string Courseware_CsID { get; set; }
        public string Courseware_CsName { get; set; }
        public string CoursewareType_CtName { get; set; }
        public string Courseware_CsTeacher { get; set; }
        public DateTime Courseware_CsUploadDate { get; set; }
        public string Courseware_Pattern { get; set; }
        public int Courseware_SumDate { get; set; }
        public int Exacount { get; set; }
    }
}
