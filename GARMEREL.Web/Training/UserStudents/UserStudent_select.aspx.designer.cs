namespace GARMEREL.Web.Training.UserStudents
{
    public partial class UserStudent_select
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
    }
}
