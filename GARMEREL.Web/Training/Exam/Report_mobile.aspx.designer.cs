namespace GARMEREL.Web.Training.Exam
{
    public partial class Report_mobile
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl examName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl score;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl sumCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl isThrough;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl accuracy;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl errorNums;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl notNums;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rightNums;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl quesCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl passScore;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl examDate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl userName;
    }
}
