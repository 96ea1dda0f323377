namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_Manager
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
