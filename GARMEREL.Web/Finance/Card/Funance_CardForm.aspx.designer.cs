namespace GARMEREL.Web.Finance.Card
{
    public partial class Funance_CardForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Card_BatchNum;
        protected global::System.Web.UI.HtmlControls.HtmlInputText SumCount;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Card_MarkCount;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Card_EndTime;
        protected global::System.Web.UI.HtmlControls.HtmlInputText Card_Money;
    }
}
