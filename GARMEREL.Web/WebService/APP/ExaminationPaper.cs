/*
 * Data object that describes an exam paper for the app: name, QuestionDate, question count, total
 * score, pass score, type name and description. Every field is a string, including the numeric
 * ones. Callers must therefore turn a value such as 60 into "60" before setting it and parse it
 * back when needed. The empty constructor leaves every field null.
 */
using System.Web;
using System.Web.Services;

namespace GARMEREL.Web.WebService.APP
{
    /// <summary>
    /// ExaminationPaper 的摘要说明
    /// </summary>
    public class ExaminationPaper
    {
        public ExaminationPaper()
        {
        }
        private string examination_Name;

        public string Examination_Name
        {
            get { return examination_Name; }
            set { examination_Name = value; }
        }
        private string examination_QuestionDate;
        public string Examination_QuestionDate
        {
            get { return examination_QuestionDate; }
            set { examination_QuestionDate = value; }
        }
        private string examination_QuestionCount;
        public string Examination_QuestionCount
        {
            get { return examination_QuestionCount; }
            set { examination_QuestionCount = value; }
        }
        private string examination_SumScore;
        public string Examination_SumScore
        {
            get { return examination_SumScore; }
            set { examination_SumScore = value; }
        }

        private string examination_PassScore;
        public string Examination_PassScore
        {
            get { return examination_PassScore; }
            set { examination_PassScore = value; }
        }
        /// <summary>
        /// This property holds the type's name, not its id.
        /// </summary>
        private string examinationType_Name;
        public string ExaminationType_Name
        {

            get { return examinationType_Name; }
            set { examinationType_Name = value; }

        }
        private string examination_Discription;
        public string Examination_Discription
        {
            get { return examination_Discription; }
            set { examination_Discription = value; }
        }


    }
}
