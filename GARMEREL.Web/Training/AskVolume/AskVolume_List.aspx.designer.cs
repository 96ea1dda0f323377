namespace GARMEREL.Web.Training.AskVolume
{
    public partial class AskVolume_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
