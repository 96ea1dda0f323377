namespace GARMEREL.Web.Training.Exam
{
    public partial class ImportCardReader
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.DropDownList Plan_Name;

        protected global::System.Web.UI.HtmlControls.HtmlSelect Exam_Name;

        protected global::System.Web.UI.HtmlControls.HtmlInputFile file;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
