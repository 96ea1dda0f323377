namespace GARMEREL.Web.Training.Certificate
{
    public partial class UnderlineUser_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Searchwhere;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txt_Search;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
