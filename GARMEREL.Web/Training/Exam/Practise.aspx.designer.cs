namespace GARMEREL.Web.Training.Exam
{
    public partial class Practise
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
