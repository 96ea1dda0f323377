namespace GARMEREL.Web.Training.Exam
{
    public partial class ResultExam_mobile
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.mobile_head Head2;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ExaminationPaperTitle;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtStuName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtScore;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtAccuracy;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txtIsThrough;

        protected global::GARMEREL.Web.UserControl.mobile_foot Foot1;
    }
}
