namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamImport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm myForm;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    }
}
