namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_Script
    {
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
    }
}
