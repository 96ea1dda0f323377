namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class Questionnaire_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Examination_Name;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea Examination_Discription;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
