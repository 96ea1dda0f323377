namespace GARMEREL.Web.jiabi
{
    public partial class jbwelcome
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_TitleInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_StartDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_EndDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Exam_SumDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ksxz;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl promptTxt;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor btnStartExam;
    }
}
