namespace GARMEREL.Web.Training.CreditRanking
{
    public partial class Ranking_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected global::GARMEREL.Web.UserControl.PageControl PageControl1;
    }
}
