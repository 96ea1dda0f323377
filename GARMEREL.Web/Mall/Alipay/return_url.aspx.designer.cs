namespace GARMEREL.Web.Mall.Alipay
{
    public partial class return_url
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
