namespace GARMEREL.Web.Training.UserTeachers
{
    public partial class UserTeacher_Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
