namespace GARMEREL.Web.Training.Credit
{
    public partial class Credit_Left
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
