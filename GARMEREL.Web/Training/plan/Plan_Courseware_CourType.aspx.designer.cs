namespace GARMEREL.Web.Training.plan
{
    public partial class Plan_Courseware_CourType
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
