namespace GARMEREL.Web.Training.Review
{
    public partial class StuReview_UpForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden AppendProperty_value;

        protected global::System.Web.UI.WebControls.LinkButton Save;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PRINOVIO_Review_UploadNmae;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden PRINOVIO_Review_UploadURL;
    }
}
