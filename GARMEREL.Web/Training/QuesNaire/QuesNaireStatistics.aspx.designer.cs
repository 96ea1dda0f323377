namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class QuesNaireStatistics
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl que_name;
    }
}
