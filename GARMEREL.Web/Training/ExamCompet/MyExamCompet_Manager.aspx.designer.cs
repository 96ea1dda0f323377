namespace GARMEREL.Web.Training.ExamCompet
{
    public partial class MyExamCompet_Manager
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
