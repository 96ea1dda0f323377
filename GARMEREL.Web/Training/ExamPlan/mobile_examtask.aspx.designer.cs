namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class mobile_examtask
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;
        protected global::GARMEREL.Web.UserControl.mobile_foot Foot1;
    }
}
