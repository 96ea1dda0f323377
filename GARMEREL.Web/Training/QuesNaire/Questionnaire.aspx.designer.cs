namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class Questionnaire
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl que_name;

        protected global::System.Web.UI.HtmlControls.HtmlInputText stu_name;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Phone;

        protected global::System.Web.UI.HtmlControls.HtmlInputText QQ;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor submitBtn;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor linkClose;
    }
}
