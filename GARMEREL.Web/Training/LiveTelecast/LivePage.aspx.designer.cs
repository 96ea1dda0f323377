namespace GARMEREL.Web.Training.LiveTelecast
{
    public partial class LivePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl eduppss;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl msgshow;
    }
}
