namespace GARMEREL.Web.Mall.Alipay
{
    public partial class Req_yeepay
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
