namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamBusyworkCorrect
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_PpType;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Searchwhere;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txt_Search;
        protected global::System.Web.UI.WebControls.LinkButton lbtSearch;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
