namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class ExaminationPaper_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Examination_Name;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Examination_EpTypeId;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Examination_Level;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Examination_ExamType;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Examination_PassScore;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Examination_SumScore;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Examination_IsRandom;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Examination_QuestionDate;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Examination_Count;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Examination_XueFen;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Courseware_CsName;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Examination_CsId;

        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox ck_isUpdateQuestion;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea Examination_Discription;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
