namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.LinkButton Save;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PRINOVIO_Review_Name;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PRINOVIO_Review_sudate;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PRINOVIO_Review_eudate;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PRINOVIO_Review_rdate;

        protected global::System.Web.UI.HtmlControls.HtmlSelect RWorksAttribute_id;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea PRINOVIO_Review_Description;
    }
}
