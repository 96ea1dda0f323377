namespace GARMEREL.Web.Training.ResourceLibrary
{
    public partial class ResourceLibrary_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
