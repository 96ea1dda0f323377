namespace GARMEREL.Web.Training.Exam
{
    public partial class Practise_mobile
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head2;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ExaminationPaperTitle;
    }
}
