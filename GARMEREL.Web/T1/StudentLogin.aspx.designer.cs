namespace GARMEREL.Web.T1
{
    public partial class StudentLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
