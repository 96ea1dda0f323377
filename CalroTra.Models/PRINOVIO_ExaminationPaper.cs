/*
 * Holds one examination paper record as mutable data: identifiers, scores, counts, dates, text,
 * and references to a related type object and a courseware object. Most properties read and write
 * a private field directly. The description getter is the only place that changes a value on the
 * way out, turning null into an empty string. The later members are auto-properties without named
 * fields. The last-exam and last-update values are strings while the create date is a DateTime, so
 * those values are not parsed or checked here. The Serializable attribute lets field-based
 * serializers copy the object.
 */
using System;
using System.Data;
using System.Data.Common;
using GARMEREL.Member.Models;
namespace CalroTra.Models
{
    /// <summary>
    /// 数据表TKS_ExaminationPaper的实体类，用于记录一行记录
    /// </summary>

    [Serializable()]
    public class PRINOVIO_ExaminationPaper
    {
        #region Model
        private string examination_EpId;
        private string examination_CsId;
        private int examination_Count;
        private DateTime examination_CreateDate;
        private string examination_EpTypeId;
        private int examination_Level;
        /// <summary>
        /// The pass score and the sum score are independent ints, and nothing here checks that the
        /// pass score stays between 0 and the sum score.
        /// </summary>
        private int examination_PassScore;
        private string examination_Discription;
        private string examination_Name;
        private string examination_StatisticalData;
        private int examination_SumScore;
        private int examination_UseCount;
        private int examination_IsCorrect;
        /// <summary>
        /// deleteMark is an int with no meaning enforced here, and a new object starts at 0.
        /// </summary>
        private int deleteMark;
        private string examination_ExamType;
        private int examination_SortCode;
        private int examination_QuestionDate;
        private int examination_QuestionCount;
        /// <summary>
        /// The last-exam and last-update dates and members are strings, so any text, including an
        /// empty string or null, is stored without date parsing.
        /// </summary>
        private string examination_LastExamDate;
        private string examination_LastExamMember;
        private string examination_LastUpdateDate;
        private string examination_LastUpdateMember;
        private int examination_XueFen;
        private string examination_ShowContent;

        public string Examination_EpId
        {
            set { examination_EpId = value; }
            get { return examination_EpId; }
        }
        public string Examination_CsId
        {
            set { examination_CsId = value; }
            get { return examination_CsId; }
        }
        public int Examination_Count
        {
            set { examination_Count = value; }
            get { return examination_Count; }
        }
        public DateTime Examination_CreateDate
        {
            set { examination_CreateDate = value; }
            get { return examination_CreateDate; }
        }
        public string Examination_EpTypeId
        {
            set { examination_EpTypeId = value; }
            get { return examination_EpTypeId; }
        }
        public int Examination_Level
        {
            set { examination_Level = value; }
            get { return examination_Level; }
        }
        public int Examination_PassScore
        {
            set { examination_PassScore = value; }
            get { return examination_PassScore; }
        }
        public string Examination_Discription
        {
            set { examination_Discription = value; }
            // The getter returns an empty string whenever the field is null, so setting null and
            // reading it back yields "" rather than null; the setter still stores null, so
            // serializers that read the field see null.
            get { if (Convert.IsDBNull(examination_Discription) || examination_Discription == null) return ""; else return examination_Discription; }
        }
        public string Examination_Name
        {
            set { examination_Name = value; }
            get { return examination_Name; }
        }
        public string Examination_StatisticalData
        {
            set { examination_StatisticalData = value; }
            get { return examination_StatisticalData; }
        }
        public int Examination_SumScore
        {
            set { examination_SumScore = value; }
            get { return examination_SumScore; }
        }
        public int Examination_UseCount
        {
            set { examination_UseCount = value; }
            get { return examination_UseCount; }
        }
        public int Examination_IsCorrect
        {
            set { examination_IsCorrect = value; }
            get { return examination_IsCorrect; }
        }
        public int DeleteMark
        {
            set { deleteMark = value; }
            get { return deleteMark; }
        }
        public string Examination_ExamType
        {
            set { examination_ExamType = value; }
            get { return examination_ExamType; }
        }
        public int Examination_SortCode
        {
            set { examination_SortCode = value; }
            get { return examination_SortCode; }
        }
        public int Examination_QuestionDate
        {
            set { examination_QuestionDate = value; }
            get { return examination_QuestionDate; }
        }
        public int Examination_QuestionCount
        {
            set { examination_QuestionCount = value; }
            get { return examination_QuestionCount; }
        }
        public string Examination_LastExamDate
        {
            set { examination_LastExamDate = value; }
            get { return examination_LastExamDate; }
        }
        public string Examination_LastExamMember
        {
            set { examination_LastExamMember = value; }
            get { return examination_LastExamMember; }
        }
        public string Examination_LastUpdateDate
        {
            set { examination_LastUpdateDate = value; }
            get { return examination_LastUpdateDate; }
        }
        public string Examination_LastUpdateMember
        {
            set { examination_LastUpdateMember = value; }
            get { return examination_LastUpdateMember; }
        }
        public int Examination_XueFen
        {
            set { examination_XueFen = value; }
            get { return examination_XueFen; }
        }

        /// <summary>
        /// From here the members are auto-properties, and each one starts as null for strings and 0
        /// for ints until a caller assigns it.
        /// </summary>
        public string Examination_TypeName { get; set; }


        public string Examination_Spell { get; set; }

        public string Examination_UserID { get; set; }

        public int Examination_IsRandom { get; set; }


        public string Examination_ExamTypeId { get; set; }

        public string Kemu { get; set; }

        /// <summary>
        /// This reference and the courseware reference below start as null and are filled only if a
        /// caller assigns them; the property shares its type's name, which C# allows.
        /// </summary>
        public PRINOVIO_ExaminationType PRINOVIO_ExaminationType { get; set; }

        public PRINOVIO_Courseware PRINOVIO_Courseware { get; set; }

        public int Examination_show { get; set; }

        public string iscensor { get; set; }

        public string Examination_IsResult { get; set; }


        /// <summary>
        /// Unlike the auto-properties around it, this property stores into the
        /// examination_ShowContent field declared with the other fields, so field-based serializers
        /// see the value under that field name.
        /// </summary>
        public string Examination_ShowContent
        {
            set { examination_ShowContent = value; }
            get { return examination_ShowContent; }
        }
        #endregion
    }
}
