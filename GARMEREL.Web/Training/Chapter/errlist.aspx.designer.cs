namespace GARMEREL.Web.Training.Chapter
{
    public partial class errlist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
