namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class Questionnaire_QueForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_Title;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionOne;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionTwo;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionThree;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionFour;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionFive;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionSix;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionSeven;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionEight;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionNine;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Questions_OptionTen;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea Questions_Discription;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
