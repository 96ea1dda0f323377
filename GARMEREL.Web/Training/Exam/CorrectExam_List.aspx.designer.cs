namespace GARMEREL.Web.Training.Exam
{
    public partial class CorrectExam_List
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_PpType;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Searchwhere;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txt_Search;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
