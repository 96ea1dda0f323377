namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class CustomDist
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
