namespace GARMEREL.Web.Training.ExamImportWord
{
    public partial class ExamImportWord_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
