namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
