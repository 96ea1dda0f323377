namespace GARMEREL.Web.LiveTelecast
{
    public partial class Live_Chairman
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
