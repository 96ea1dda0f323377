namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateUsers_Type
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
