namespace GARMEREL.Web.Mall.Admin
{
    public partial class Link_Form
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText title;

        protected global::System.Web.UI.HtmlControls.HtmlInputText link;

        protected global::System.Web.UI.HtmlControls.HtmlInputText Sort;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
