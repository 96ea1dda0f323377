namespace GARMEREL.Web.Training.Review
{
    public partial class StuReview_Up
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
