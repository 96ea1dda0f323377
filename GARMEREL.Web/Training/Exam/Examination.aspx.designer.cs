namespace GARMEREL.Web.Training.Exam
{

    public partial class Examination
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ExaminationPaperTitle;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl surplusDate;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl currQueCount;
    }
}
