namespace GARMEREL.Web.Training.tiku
{
    public partial class frame
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;

        protected global::GARMEREL.Web.UserControl.mobile_foot Foot1;
    }
}
