using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 课程评价统计: 星级与人数 (APP/course.ashx)
    /// </summary>
    [Serializable]
    public class Cal
    {
        /// <summary>
        /// Evaluation_star is a string here but an int on Evaluation, so moving it between the two
        /// needs parsing.
        /// </summary>
        public string Evaluation_star { get; set; }
        public string Plstatistical { get; set; }
    }
}
