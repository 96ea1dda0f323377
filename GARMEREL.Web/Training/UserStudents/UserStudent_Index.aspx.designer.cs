namespace GARMEREL.Web.Training.UserStudents
{
    public partial class UserStudent_Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
