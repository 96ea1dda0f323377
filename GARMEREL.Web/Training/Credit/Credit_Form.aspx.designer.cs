namespace GARMEREL.Web.Training.Credit
{
    public partial class Credit_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Credit;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea CreditExplain;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
