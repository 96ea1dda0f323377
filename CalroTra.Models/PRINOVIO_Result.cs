/*
 * Holds one exam result: exam and plan ids, score and accuracy, strings for wrong, right and not
 * questions, and pass and correction flags. It also holds a state, an answer time, a recipient
 * name and an attached SiteUser object. The properties are plain get and set over private fields,
 * some in block form and some expression-bodied. None of them has any logic, and the class is
 * marked serializable.
 */
using System;
using System.Web;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_Result 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_Result  
    {
        private string result_Id;
        private string result_ExamId;
        /// <summary>
        /// Accuracy and total score are float (single precision), so they carry about seven
        /// significant digits. For example, 0.1f widened to double is 0.100000001490116, so an
        /// equality test against the double 0.1 is false.
        /// </summary>
        private float result_Accuracy;
        /// <summary>
        /// The wrong, right and not-question values are each a single string. Any list format
        /// inside them is decided by the code that fills them, not here.
        /// </summary>
        private string result_WrongQuestion;
        private string result_RightQuestion;
        private string result_NotQuestion;
        private float result_SumScore;
        /// <summary>
        /// The pass flag, delete mark and correction flag are ints with no values defined in this
        /// class, and each starts at 0.
        /// </summary>
        private int result_IsThrough;
        private DateTime result_CreateDate;
        private string result_ResultToMember;
        private string result_FilePath;
        private string result_Discription;
        private int deleteMark;
        private string result_ToUserName;
        private int result_State;
        private int result_IsCorrect;
        /// <summary>
        /// Answer time is a string, not a number or TimeSpan, so no unit or format is enforced.
        /// </summary>
        private string result_AnswerTime;
        private string result_ExamPlanId;
        /// <summary>
        /// This reference to a SiteUser is null until assigned. It is independent of
        /// Result_ResultToMember and Result_ToUserName, which are plain strings.
        /// </summary>
        private SiteUser siteUser;
        public string Result_Id
        {
            get { return result_Id; }
            set { result_Id = value; }
        }
        public string Result_ToUserName { get => result_ToUserName; set => result_ToUserName = value; }

        public string Result_ExamId
        {
            get { return result_ExamId; }
            set { result_ExamId = value; }
        }

        public float Result_Accuracy
        {
            get { return result_Accuracy; }
            set { result_Accuracy = value; }
        }

        public string Result_WrongQuestion
        {
            get { return result_WrongQuestion; }
            set { result_WrongQuestion = value; }
        }

        public string Result_RightQuestion
        {
            get { return result_RightQuestion; }
            set { result_RightQuestion = value; }
        }

        public string Result_NotQuestion
        {
            get { return result_NotQuestion; }
            set { result_NotQuestion = value; }
        }

        public float Result_SumScore
        {
            get { return result_SumScore; }
            set { result_SumScore = value; }
        }

        public int Result_IsThrough
        {
            get { return result_IsThrough; }
            set { result_IsThrough = value; }
        }

        public DateTime Result_CreateDate
        {
            get { return result_CreateDate; }
            set { result_CreateDate = value; }
        }

        public string Result_ResultToMember
        {
            get { return result_ResultToMember; }
            set { result_ResultToMember = value; }
        }

        public string Result_FilePath
        {
            get { return result_FilePath; }
            set { result_FilePath = value; }
        }

        public string Result_Discription
        {
            get { return result_Discription; }
            set { result_Discription = value; }
        }

        public int DeleteMark
        {
            get { return deleteMark; }
            set { deleteMark = value; }
        }
        /// <summary>
        /// 考试状态 1:开始考试 2：考试完成
        /// </summary>
        public int Result_State { get => result_State; set => result_State = value; }
        public int Result_IsCorrect { get => result_IsCorrect; set => result_IsCorrect = value; }
        public string Result_AnswerTime { get => result_AnswerTime; set => result_AnswerTime = value; }
        public string Result_ExamPlanId { get => result_ExamPlanId; set => result_ExamPlanId = value; }

        public SiteUser SiteUser { get => siteUser; set => siteUser = value; }
    }
}
