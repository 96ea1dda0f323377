namespace GARMEREL.Web.Training.Credit
{
    public partial class Integra_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Integra;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea IntegraExplain;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
