namespace GARMEREL.Web.Training.TeacherOperate
{
    public partial class Teacher_UserList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
