namespace GARMEREL.Web.Training.Exam
{
    public partial class CorrectExam_Import
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm myForm;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtExamKey;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtpassmark;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    }
}
