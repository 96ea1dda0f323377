namespace GARMEREL.Web.Training.Tool
{
    public partial class ClassCompute
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlSelect ddl_byExam;

        protected global::System.Web.UI.HtmlControls.HtmlInputText input_Pass;

        protected global::System.Web.UI.HtmlControls.HtmlInputText input_Good;

        protected global::System.Web.UI.HtmlControls.HtmlInputText input_Fine;

        protected global::System.Web.UI.HtmlControls.HtmlInputText input_BestFine;

        protected global::System.Web.UI.WebControls.Button submitBtn;
    }
}
