namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class MyExamPlan_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
