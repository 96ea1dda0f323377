namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_ClassTypeTwo_List
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTextArea str;

        protected global::System.Web.UI.WebControls.LinkButton Save;
    }
}
