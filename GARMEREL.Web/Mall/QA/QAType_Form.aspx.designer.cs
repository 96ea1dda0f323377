namespace GARMEREL.Web.Mall.QA
{
    public partial class QAType_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlSelect QAType_PrantId;

        protected global::System.Web.UI.HtmlControls.HtmlInputText QAType_Name;

        protected global::System.Web.UI.HtmlControls.HtmlInputText QAType_Order;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
