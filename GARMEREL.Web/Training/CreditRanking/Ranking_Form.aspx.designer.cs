namespace GARMEREL.Web.Training.CreditRanking
{
    public partial class Ranking_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ParamName;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ParamValue;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
