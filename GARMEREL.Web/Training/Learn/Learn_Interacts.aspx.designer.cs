namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_Interacts
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
