namespace GARMEREL.Web.T1
{
    public partial class ChapterList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
