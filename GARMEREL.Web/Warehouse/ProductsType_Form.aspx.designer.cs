namespace GARMEREL.Web.Warehouse
{
    public partial class ProductsType_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect PT_FID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText PT_ID;
        protected global::System.Web.UI.HtmlControls.HtmlInputText PT_Name;
        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
