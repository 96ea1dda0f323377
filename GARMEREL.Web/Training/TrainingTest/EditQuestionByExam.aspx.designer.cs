namespace GARMEREL.Web.Training.TrainingTest
{

    public partial class EditQuestionByExam
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl errorCode;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
    }
}
