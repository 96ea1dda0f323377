namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class ExaminationPaper_StrategyForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect IsShow;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Textarea1;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
