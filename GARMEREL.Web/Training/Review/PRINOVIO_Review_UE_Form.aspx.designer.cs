namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_UE_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect PRINOVIO_Review_UEVote;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea PRINOVIO_Review_UEContent;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
