namespace GARMEREL.Web.Training.Campaign
{
    public partial class CampaignPeopleForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText CampaignPeople_Company;

        protected global::System.Web.UI.HtmlControls.HtmlInputText CampaignPeople_Name;

        protected global::System.Web.UI.HtmlControls.HtmlSelect CampaignPeople_sex;

        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText CampaignPeople_Depart;

        protected global::System.Web.UI.HtmlControls.HtmlInputText CampaignPeople_Position;

        protected global::System.Web.UI.HtmlControls.HtmlInputText CampaignPeople_No;

        protected global::System.Web.UI.HtmlControls.HtmlInputText CampaignPeople_Tel;

        protected global::System.Web.UI.HtmlControls.HtmlInputText CampaignPeople_Email;

        protected global::System.Web.UI.HtmlControls.HtmlInputPassword CampaignPeople_Pwd;

        protected global::System.Web.UI.HtmlControls.HtmlSelect CampaignPeople_Flag;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
