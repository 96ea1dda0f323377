namespace GARMEREL.Web.Training.Learn
{
    public partial class Interacts_reply
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Shares_AnswerContext;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
