namespace GARMEREL.Web.Training.Chapter
{
    public partial class Chapter_left
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
