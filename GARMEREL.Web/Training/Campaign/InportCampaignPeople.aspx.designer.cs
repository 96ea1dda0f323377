namespace GARMEREL.Web.Training.Campaign
{
    public partial class InportCampaignPeople
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile file;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
