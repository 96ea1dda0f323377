namespace GARMEREL.Web.Error
{
    public partial class ErrorPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label1;
    }
}
