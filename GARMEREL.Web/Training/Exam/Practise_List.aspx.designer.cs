namespace GARMEREL.Web.Training.Exam
{
    public partial class Practise_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
