namespace GARMEREL.Web.RMBase.SysWindows
{
    public partial class Base_WindowsStyleForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
