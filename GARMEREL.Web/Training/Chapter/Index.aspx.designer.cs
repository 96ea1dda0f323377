namespace GARMEREL.Web.Training.Chapter
{
    public partial class Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
