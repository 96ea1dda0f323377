namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_Script_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm ScriptTB;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Script_path;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Script_Title;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Script_Time;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Script_Type;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea Script_Content;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
