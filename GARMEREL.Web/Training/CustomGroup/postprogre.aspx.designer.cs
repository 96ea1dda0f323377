namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class postprogre
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
