namespace GARMEREL.Web.Mall.AppendShop
{
    public partial class AppendShopManager
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
