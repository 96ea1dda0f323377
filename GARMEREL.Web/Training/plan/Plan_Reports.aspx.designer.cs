namespace GARMEREL.Web.Training.plan
{
    public partial class Plan_Reports
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
    }
}
