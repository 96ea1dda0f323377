namespace GARMEREL.Web.Mall.AD
{
    public partial class Mall_ADForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AD_Size;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AD_EndTime;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AD_Order;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText AD_Href;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea AD_Explain;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
