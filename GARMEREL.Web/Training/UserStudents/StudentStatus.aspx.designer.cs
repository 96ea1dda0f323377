namespace GARMEREL.Web.Training.UserStudents
{
    public partial class StudentStatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
