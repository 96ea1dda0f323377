namespace GARMEREL.Web.Training.Chapter
{
    public partial class SmartQuestion
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
