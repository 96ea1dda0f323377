namespace GARMEREL.Web.Training.Campaign
{
    public partial class PeopleCheck
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText user;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Name;
        protected global::System.Web.UI.HtmlControls.HtmlSelect sex;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
