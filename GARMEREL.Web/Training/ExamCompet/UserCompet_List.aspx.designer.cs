namespace GARMEREL.Web.Training.ExamCompet
{
    public partial class UserCompet_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
