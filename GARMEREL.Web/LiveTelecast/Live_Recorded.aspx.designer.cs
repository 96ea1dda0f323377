namespace GARMEREL.Web.LiveTelecast
{
    public partial class Live_Recorded
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
