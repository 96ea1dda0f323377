namespace GARMEREL.Web.Training.Campaign
{
    public partial class CampaignList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
