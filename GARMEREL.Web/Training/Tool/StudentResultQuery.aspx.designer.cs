namespace GARMEREL.Web.Training.Tool
{
    public partial class StudentResultQuery
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.DropDownList ddl_resultType;

        protected global::System.Web.UI.WebControls.DropDownList ddl_byClass;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
