namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class AddQuestionnaire
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
