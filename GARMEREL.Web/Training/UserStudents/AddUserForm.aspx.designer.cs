namespace GARMEREL.Web.Training.UserStudents
{
    public partial class AddUserForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputFile file;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
