/*
 * Records an exam plan id alongside a user's name and id, class details, an exam state and a
 * delete flag. Each value is held in a private field behind a pass-through property. The class is
 * serializable and has no logic, so callers decide which values belong together and what the
 * integer states mean.
 */
using System;
using System.Web;
namespace CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_ExamPlanUsers 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_ExamPlanUsers
    {
        private string examPlanUsers_Id;
        /// <summary>
        /// The plan id is a plain string, and the class holds no reference to a plan object.
        /// </summary>
        private string examPlanUsers_PlanId;
        private string examPlanUsers_UserName;
        private string examPlanUsers_UserId;
        private string examPlanUsers_UserClass;
        private string examPlanUsers_ClassId;
        private string examPlanUsers_ClassName;
        /// <summary>
        /// Exam state and delete mark are ints that start at 0 on a new instance. Nothing here
        /// limits them to particular values, so any int a caller sets is kept as is.
        /// </summary>
        private int examPlanUsers_ExamState;
        private int deleteMark;
        public string ExamPlanUsers_Id
        {
            get { return examPlanUsers_Id; }
            set { examPlanUsers_Id = value; }
        }

        public string ExamPlanUsers_PlanId
        {
            get { return examPlanUsers_PlanId; }
            set { examPlanUsers_PlanId = value; }
        }

        public string ExamPlanUsers_UserName
        {
            get { return examPlanUsers_UserName; }
            set { examPlanUsers_UserName = value; }
        }

        public string ExamPlanUsers_UserId
        {
            get { return examPlanUsers_UserId; }
            set { examPlanUsers_UserId = value; }
        }

        public string ExamPlanUsers_UserClass
        {
            get { return examPlanUsers_UserClass; }
            set { examPlanUsers_UserClass = value; }
        }

        public string ExamPlanUsers_ClassId
        {
            get { return examPlanUsers_ClassId; }
            set { examPlanUsers_ClassId = value; }
        }

        public string ExamPlanUsers_ClassName
        {
            get { return examPlanUsers_ClassName; }
            set { examPlanUsers_ClassName = value; }
        }

        public int ExamPlanUsers_ExamState
        {
            get { return examPlanUsers_ExamState; }
            set { examPlanUsers_ExamState = value; }
        }

        public int DeleteMark
        {
            get { return deleteMark; }
            set { deleteMark = value; }
        }
    }
}
