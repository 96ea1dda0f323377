namespace GARMEREL.Web.Training.Credit
{
    public partial class Integra_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect logname;
        protected global::System.Web.UI.HtmlControls.HtmlInputText search_Bar;
        protected global::System.Web.UI.WebControls.LinkButton lbtSearch;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
