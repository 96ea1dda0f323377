namespace GARMEREL.Web.RMBase.SysOrg
{
    public partial class StuPrint
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
