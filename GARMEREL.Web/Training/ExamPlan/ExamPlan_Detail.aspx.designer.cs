namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamPlan_Detail
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
    }
}
