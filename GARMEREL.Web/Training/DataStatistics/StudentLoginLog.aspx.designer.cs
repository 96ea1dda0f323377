namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class StudentLoginLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText start;
        protected global::System.Web.UI.HtmlControls.HtmlInputText end;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
