/*
 * Serializable evaluation record; Evaluation_Star is an int while Evaluation_Date is a string, so
 * the date passes through as text in whatever format the caller supplies.
 */
using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 课程评价 (APP/course.ashx)
    /// </summary>
    [Serializable]
    public class Evaluation
    {
        public string Evaluation_ID { get; set; }
        public string Evaluation_Content { get; set; }
        public int Evaluation_Star { get; set; }
        public string Evaluation_Date { get; set; }
        public string Evaluation_TCID { get; set; }
        public string Evaluation_UserID { get; set; }
        public string Evaluation_UserName { get; set; }
    }
}
