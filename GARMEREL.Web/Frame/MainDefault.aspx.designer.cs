namespace GARMEREL.Web.Frame
{
    public partial class MainDefault
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlMenuPanel;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlMenuSelect;
    }
}
