namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class ppinfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
