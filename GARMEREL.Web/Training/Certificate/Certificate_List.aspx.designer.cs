namespace GARMEREL.Web.Training.Certificate
{
    public partial class Certificate_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText search_Bar;
        protected global::System.Web.UI.WebControls.LinkButton lbtSearch;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
