namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class StuLiveReview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
