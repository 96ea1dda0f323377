namespace GARMEREL.Web.Training
{
    public partial class GrowthPlan_Manager
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
