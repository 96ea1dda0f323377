namespace GARMEREL.Web.jiabi
{
    public partial class jbResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtuName;
        protected global::System.Web.UI.WebControls.Button btn_query;
        protected global::System.Web.UI.WebControls.Repeater rp_Item;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
