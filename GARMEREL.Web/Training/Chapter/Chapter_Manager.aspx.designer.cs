namespace GARMEREL.Web.Training.Chapter
{
    public partial class Chapter_Manager
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
