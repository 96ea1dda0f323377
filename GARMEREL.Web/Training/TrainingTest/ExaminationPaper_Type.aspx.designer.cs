namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class ExaminationPaper_Type
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
