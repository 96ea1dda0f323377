namespace GARMEREL.Web.Training.ExamCompet
{
    public partial class Result_DisFrom
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtQuestions_Id;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtQuestions_Tags;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
