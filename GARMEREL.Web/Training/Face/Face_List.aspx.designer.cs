namespace GARMEREL.Web.Training.Face
{
    public partial class Face_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
