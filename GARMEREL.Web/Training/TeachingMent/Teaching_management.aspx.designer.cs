namespace GARMEREL.Web.Training.TeachingMent
{
    public partial class Teaching_management
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
