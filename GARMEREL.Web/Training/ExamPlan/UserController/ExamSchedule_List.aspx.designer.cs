namespace GARMEREL.Web.Training.ExamPlan.UserController
{
    public partial class ExamSchedule_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Searchwhere;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txt_Search;
        protected global::System.Web.UI.WebControls.LinkButton lbtSearch;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
