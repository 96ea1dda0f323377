namespace GARMEREL.Web.Training.plan
{
    public partial class RaisePlan_People
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
