namespace GARMEREL.Web.Frame
{
    public partial class Login
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
