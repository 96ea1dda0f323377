namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class ExamPlan_PersonalData
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
