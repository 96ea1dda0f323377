namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_WA_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText RWorksAttribute_name;
        protected global::System.Web.UI.HtmlControls.HtmlInputText RWorksAttribute_size;
        protected global::System.Web.UI.HtmlControls.HtmlInputText RWorksAttribute_format;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
