namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamStatisticsListByUserGroup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText goodScore;

        protected global::System.Web.UI.HtmlControls.HtmlInputText fineScore;

        protected global::System.Web.UI.HtmlControls.HtmlInputText bestScore;

        protected global::System.Web.UI.WebControls.LinkButton btnQuery;
    }
}
