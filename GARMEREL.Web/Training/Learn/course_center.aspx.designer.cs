namespace GARMEREL.Web.Training.Learn
{
    public partial class course_center
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;
    }
}
