namespace GARMEREL.Web.Mall.Courseware
{
    public partial class MyLearn_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
