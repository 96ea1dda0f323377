namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamPlan_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ExamPlan_Name;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Exam_Plan_ExamName;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden ExamPlan_ExamId;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ExamPlan_PlanStart;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ExamPlan_PlanEnd;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ExamPlan_XueFen;

        protected global::System.Web.UI.HtmlControls.HtmlInputText SortIndex;

        protected global::System.Web.UI.HtmlControls.HtmlSelect ExamPlan_State;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea ExamPlan_Description;
    }
}
