namespace GARMEREL.Web.Training.Courseware
{
    public partial class CoursewareType_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect CoursewareType_ParentId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText CoursewareType_CtName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText CoursewareType_SortCode;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox isChapter;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox isTrial;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
