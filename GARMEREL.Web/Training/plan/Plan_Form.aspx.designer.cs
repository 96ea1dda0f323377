namespace GARMEREL.Web.Training.plan
{
    public partial class Plan_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PlanName;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PlanStarData;

        protected global::System.Web.UI.HtmlControls.HtmlInputText PlanEndData;

        protected global::System.Web.UI.HtmlControls.HtmlInputText SortIndex;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton noplay;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton kaoshiplay;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton xuefenplay;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Plan_ExamCredit;

        protected global::System.Web.UI.HtmlControls.HtmlInputText QuesNaire;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden PlanAssessment;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea PlanDescribe;
    }
}
