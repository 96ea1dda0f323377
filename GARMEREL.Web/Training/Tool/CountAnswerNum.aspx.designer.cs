namespace GARMEREL.Web.Training.Tool
{

    public partial class CountAnswerNum
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText start;

        protected global::System.Web.UI.HtmlControls.HtmlInputText end;

        protected global::System.Web.UI.WebControls.Button lbtSearch;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
