namespace GARMEREL.Web.Mall.Admin
{
    public partial class Mall_Courseware
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
