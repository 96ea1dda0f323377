namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamPlan_ListDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
