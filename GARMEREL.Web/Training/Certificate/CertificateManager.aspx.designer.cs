namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateManager
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
