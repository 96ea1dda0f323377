namespace GARMEREL.Web.Training.Chapter
{
    public partial class QuestionsErr_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::GARMEREL.Web.UserControl.LoadButton LoadButton1;
    }
}
