namespace GARMEREL.Web.Mall.Alipay
{
    public partial class notify_url_paypal
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
