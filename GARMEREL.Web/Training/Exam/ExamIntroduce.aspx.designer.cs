namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamIntroduce
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_TitleInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_StartDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_EndDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_SumDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_SumCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_SumScore;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_PassScore;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_Type;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl exam_DisContext;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl promptTxt;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnStartExam;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor continueClick;
    }
}
