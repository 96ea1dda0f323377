namespace GARMEREL.Web.Training.Certificate
{
    public partial class ImportUserForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputFile file;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
