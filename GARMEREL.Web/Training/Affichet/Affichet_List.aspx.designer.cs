namespace GARMEREL.Web.Training.Affichet
{
    public partial class Affichet_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
