namespace GARMEREL.Web.Training
{
    public partial class GrowthPlan_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
