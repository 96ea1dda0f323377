namespace GARMEREL.Web.Mall.AppendShop
{
    public partial class AppendShopForm
    {
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden ShopPhoto;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden AppendProperty_value;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ShopWare_Name;

        protected global::System.Web.UI.HtmlControls.HtmlSelect ShopWare_Type;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ShopWare_Price;

        protected global::System.Web.UI.HtmlControls.HtmlSelect ShopWare_Unit;

        protected global::System.Web.UI.HtmlControls.HtmlSelect ShopWare_Dispatching;

        protected global::System.Web.UI.HtmlControls.HtmlInputText ShopWare_City;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea ShopWare_Discription;
    }
}
