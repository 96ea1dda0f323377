/*
 * Holds one TrainingPlan record as plain data: id, name, description, three dates, state, owner id
 * and name, a delete mark, assessment text, credit, sort index, and Schedule_Process after the
 * Model region. Every property stores and returns its field with no validation, so rules such as
 * date order, state values or sort order are not enforced here.
 */
using System;

namespace CalroTra.Models
{

    /// <summary>
    /// PRINOVIO_TrainingPlan:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class PRINOVIO_TrainingPlan
    {
        public PRINOVIO_TrainingPlan()
        { }
        #region Model
        private string planID;
        private string planName;
        private string planDescribe;
        /// <summary>
        /// PlanAddData, PlanStarData and PlanEndData default to DateTime.MinValue; setters accept
        /// any values, so an end date earlier than the start is stored unchanged.
        /// </summary>
        private DateTime planAddData;
        private string planQualified;
        private DateTime planStarData;
        private DateTime planEndData;
        /// <summary>
        /// PlanState is an int with no range check; the class gives its values no meaning.
        /// </summary>
        private int planState;
        private string user_ID;
        private string user_Name;
        private int deleteMark;
        private string planAssessment;
        private int plan_ExamCredit;
        /// <summary>
        /// SortIndex is 0 on every new instance, so plans never assigned one all share 0 and tie
        /// when ordered by it.
        /// </summary>
        private int sortIndex;

        public string PlanID
        {
            set { planID = value; }
            get { return planID; }
        }
        public string PlanName
        {
            set { planName = value; }
            get { return planName; }
        }
        public string PlanDescribe
        {
            set { planDescribe = value; }
            get { return planDescribe; }
        }
        public DateTime PlanAddData
        {
            set { planAddData = value; }
            get { return planAddData; }
        }
        public string PlanQualified
        {
            set { planQualified = value; }
            get { return planQualified; }
        }
        public DateTime PlanStarData
        {
            set { planStarData = value; }
            get { return planStarData; }
        }
        public DateTime PlanEndData
        {
            set { planEndData = value; }
            get { return planEndData; }
        }
        public int PlanState
        {
            set { planState = value; }
            get { return planState; }
        }
        public string User_ID
        {
            set { user_ID = value; }
            get { return user_ID; }
        }
        public string User_Name
        {
            set { user_Name = value; }
            get { return user_Name; }
        }
        public int DeleteMark
        {
            set { deleteMark = value; }
            get { return deleteMark; }
        }
        public string PlanAssessment
        {
            set { planAssessment = value; }
            get { return planAssessment; }
        }
        public int Plan_ExamCredit
        {
            set { plan_ExamCredit = value; }
            get { return plan_ExamCredit; }
        }
        public int SortIndex
        {
            set { sortIndex = value; }
            get { return sortIndex; }
        }
        #endregion Model

        /// <summary>
        /// Schedule_Process here is a field of the plan itself; nothing in this class reads or
        /// updates it from any other record.
        /// </summary>
        private string schedule_Process;
        public string Schedule_Process
        {
            get { return schedule_Process; }
            set { schedule_Process = value; }
        }

    }
}
