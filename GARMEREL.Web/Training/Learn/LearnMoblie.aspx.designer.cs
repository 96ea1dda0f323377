namespace GARMEREL.Web.Training.Learn
{
    public partial class LearnMoblie
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl leartStat;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ljgm_buy;

        protected global::GARMEREL.Web.UserControl.mobile_foot Foot1;
    }
}
