namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class Question_Manager
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
