namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateTypeForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect CertificateType_ParentId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText CertificateType_Name;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
