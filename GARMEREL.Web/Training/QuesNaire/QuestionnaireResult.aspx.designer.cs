namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class QuestionnaireResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
